using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine rules that the game's jobs rest on.
public class EngineRuleTests : EngineTest
{
	public class Holder : MonoBehaviour
	{
		public Transform inner;
		public GameObject outer;
		public List<Transform> list = new List<Transform>();
		[System.NonSerialized] public int awakened;
		void Awake() { awakened++; }
	}

	public class Timed : MonoBehaviour
	{
		public readonly List<string> log = new List<string>();
		IEnumerator Start()
		{
			log.Add("start " + Time.time.ToString("0.00"));
			yield return new WaitForSeconds(1f);
			log.Add("waited " + Time.time.ToString("0.00"));
			yield return StartCoroutine("Nested");
			log.Add("after nested");
		}
		IEnumerator Nested()
		{
			yield return null;
			log.Add("nested");
		}
	}

	[Fact]
	public void ADestroyedObjectEqualsNullAtTheEndOfTheFrame()
	{
		var go = new GameObject("doomed");
		Holder holder = go.AddComponent<Holder>();
		Object.Destroy(go);
		Assert.True(go != null);
		EngineHost.Frame();
		Assert.True(go == null);
		Assert.True(holder == null);
		Assert.False(go);
		Assert.Null(GameObject.Find("doomed"));
	}

	[Fact]
	public void InstantiateRemapsReferencesInsideTheClone()
	{
		var outside = new GameObject("outside");
		var prefab = new GameObject("prefab");
		var child = new GameObject("child");
		child.transform.SetParent(prefab.transform);
		Holder holder = prefab.AddComponent<Holder>();
		holder.inner = child.transform;
		holder.outer = outside;
		holder.list.Add(child.transform);

		Holder clone = Object.Instantiate(holder, new Vector3(1f, 2f, 3f), Quaternion.identity);

		Assert.Equal("prefab(Clone)", clone.name);
		Assert.Same(clone.transform.GetChild(0), clone.inner);
		Assert.NotSame(child.transform, clone.inner);
		Assert.Same(outside, clone.outer);
		Assert.Same(clone.inner, clone.list[0]);
		Assert.Equal(1, clone.awakened);
		Assert.Equal(new Vector3(1f, 2f, 3f), clone.transform.position);
		Assert.Same(child.transform, holder.inner);
	}

	[Fact]
	public void CoroutinesWaitForSecondsOfSimulatedTimeAndForNestedCoroutines()
	{
		Timed timed = new GameObject("timed").AddComponent<Timed>();
		EngineHost.Frame();
		Assert.Equal(new[] { "start 0.00" }, timed.log);
		EngineHost.RunSeconds(0.9f);
		Assert.Single(timed.log);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal("waited 1.00", timed.log[1]);
		EngineHost.RunFrames(2);
		Assert.Equal(new[] { "nested", "after nested" }, timed.log.GetRange(2, 2));
	}

	[Fact]
	public void ASceneChangeKeepsDontDestroyOnLoadObjects()
	{
		EngineHost.RegisterScene(0, "first", () => { new GameObject("kept"); new GameObject("dropped"); });
		EngineHost.RegisterScene(1, "second", () => new GameObject("fresh"));
		EngineHost.LoadScene(0);
		Object.DontDestroyOnLoad(GameObject.Find("kept"));

		UnityEngine.SceneManagement.SceneManager.LoadScene("second");
		EngineHost.Frame();

		Assert.Equal("second", EngineHost.ActiveScene.name);
		Assert.NotNull(GameObject.Find("kept"));
		Assert.Null(GameObject.Find("dropped"));
		Assert.NotNull(GameObject.Find("fresh"));
	}
}

/*
 * Builds the promo item grid from infoItem strings of the form "id,value", placing two items in
 * each row.
 */
using UnityEngine;

public class FillItemsPromo : MonoBehaviour {
	
	public GameObject ty;
	public GameObject rope;
	public Sprite[] items;
	public string[] infoItem;
	private int pos=12;
	private int posTy;
	private int posRope;
	// Use this for initialization
	void Start () {
		CreateRow();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void CreateRow(){

		for (int i = 0; i < infoItem.Length; i++) {
			
			// Each entry instantiates the ItemPromo prefab from Resources. Only id 0 fills it,
			// with items[0] and the value plus "H"; info[0] must parse as an int.
			GameObject obj = Instantiate(Resources.Load("ItemPromo")) as GameObject;
			obj.name = "item"+i;

			string[] info = infoItem[i].Split(',');

			int idItem = int.Parse(info[0]);

			switch(idItem){
				case 0:
					//Bag
					obj.GetComponent<ItemInfo>().fillInfo(items[0],info[1]+"H");
				break;
			}
				
			// Even indices create a new row named ItemRow plus i, with the item at x -102. The
			// next odd item finds that row by name and sits at x -34. From i 4 on, each new row
			// moves ty down 15, so six items lower it once.
			if(i%2 == 0){
				Debug.Log("i "+i + " pos " + pos);
				GameObject objCRow = new GameObject();
				objCRow.name= "ItemRow"+i;
				objCRow.transform.SetParent(transform);

				obj.transform.SetParent(objCRow.transform);
				obj.transform.localPosition = new Vector2(-102,0);
				pos=pos-26;
				if(i >= 4){
					int tamano = 28*infoItem.Length;
					posTy = -15+(int)ty.transform.localPosition.y;
					ty.transform.localPosition = new Vector2(ty.transform.localPosition.x,posTy);
				}

			}else{
				Debug.Log("i "+i);

				GameObject objRow = transform.Find("ItemRow"+(i-1)).gameObject;
				
				obj.transform.SetParent( objRow.transform);
				obj.transform.localPosition = new Vector2(-34,0);

			}
		}

	}


}

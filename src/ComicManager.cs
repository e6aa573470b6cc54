using UnityEngine;
/// <summary>
/// A high level Singleton class for ComicAnimation.
/// It stores all comic panels and specifies which one is showing.
/// </summary>
public class ComicManager : Singleton<ComicManager>
{
    #region Properties
    [SerializeField]
    private GameObject[] comicPanels;
    private int currentPanel;
    #endregion

    #region Singleton
    /// <summary>
    /// Singleton awake callback.
    /// In this case this is not used.
    /// </summary>
    public override void SingletonAwake()
    {
    }
    #endregion

    #region Monobehaviour
    /// <summary>
    /// On start disable each panel and enable the first one.
    /// </summary>
    private void Start()
    {
        foreach (GameObject comicPanel in comicPanels)
        {
            comicPanel.SetActive(false);
        }
        EnablePanel(currentPanel);

    }

    #endregion

    #region Public
    /// <summary>
    /// Show the next panel.
    /// </summary>
    public void EnableNext()
    {
        OnNext(1, ref currentPanel, comicPanels.Length);
        EnablePanel(currentPanel);
    }
    #endregion

    #region Private
    /// <summary>
    /// Enables the panel given index
    /// </summary>
    /// <param name="index">Index.</param>
    private void EnablePanel(int index)
    {
        comicPanels[index].SetActive(true);
    }

    /// <summary>
    /// Callback for every "NEXT" event.
    /// It sets the next keys active index to shift value relative to its current one.
    /// </summary>
    /// <param name="shift">Num of indexes to shift from current one. default 1.</param>
    /// <param name="index">Reference to keys active index.</param>
    /// <param name="length">Length of keys array.</param>
    private void OnNext(int shift, ref int index, int length)
    {
        index = index + (shift + length);
        index %= length;
    }
    #endregion
}

/*
 * Shows or hides the store's promotion panels from integer flags kept in PlayerPrefs. Start first
 * sets the DLC pack and its separator from the DLCNumber key, then calls setPromos. setPromos
 * shows the promos container, plus each promo whose own key holds its index. saveTimePromo and
 * setTimersPromos pass the promo number to the TimerBtn on the matching object, which saves or
 * reads that promo's start time. setPromosSeason sets the master promo flag, so later setPromos
 * calls can show promos.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPromos : MonoBehaviour
{
  public GameObject promo1;
  public GameObject promo2;
  public GameObject promo3;
  public GameObject promo4;
  public GameObject promoSeason1;
  public GameObject promoSeason2;
  public GameObject contentPromos;
  public GameObject roulettePack;
  public GameObject rouletteSeparator;
  public GameObject dlcPack;
  public GameObject dlcSeparator;

  // Use this for initialization
  void Start ()
  {
    // The DLC check runs only when both objects are assigned; otherwise Start goes straight to
    // setPromos.
    if (dlcPack != null && dlcSeparator != null)
    {
    // On first run the key is written as 0 and the pack is shown; any stored nonzero value hides
    // it.
    if(!PlayerPrefs.HasKey("DLCNumber")) {
        PlayerPrefs.SetInt("DLCNumber", 0);

      dlcPack.SetActive (true);
      dlcSeparator.SetActive (true);

    }else if(PlayerPrefs.GetInt ("DLCNumber") != 0){
        dlcPack.SetActive (false);
        dlcSeparator.SetActive (false);

    }else{
        dlcPack.SetActive (true);
        dlcSeparator.SetActive (true);
    }
    }
        setPromos();
  }
  
  // Update is called once per frame
  void Update ()
  {
        
  }

  public void setPromos()
  {
      // The master flag must be exactly 1, and each promo key must equal its index, e.g. promo3
      // must hold 3. Objects are only activated here, never deactivated.
      if(PlayerPrefs.HasKey("promo") && (PlayerPrefs.GetInt("promo") == 1))
      {
          contentPromos.SetActive(true);
            if(PlayerPrefs.GetInt("promo1")==1)
          {
            promo1.SetActive(true);
          }

          if(PlayerPrefs.GetInt("promo2")==2)
          {
            promo2.SetActive(true);
          }

          if(PlayerPrefs.GetInt("promo3")==3)
          {
            promo3.SetActive(true);
          }

          if(PlayerPrefs.GetInt("promo4")==4)
          {
            promo4.SetActive(true);
          }
      }
  }

  public void saveTimePromo(int prom)
  {
      // saveTime runs before setTime because setTime reads back the start time saveTime just
      // stored. Values outside 1 to 4 do nothing.
      switch (prom)
      {
          case 1:
              promo1.GetComponent<TimerBtn>().saveTime(1);
              promo1.GetComponent<TimerBtn>().setTime(1);
              break;

          case 2:
              promo2.GetComponent<TimerBtn>().saveTime(2);
              promo2.GetComponent<TimerBtn>().setTime(2);
              break;

          case 3:
              promo3.GetComponent<TimerBtn>().saveTime(3);
              promo3.GetComponent<TimerBtn>().setTime(3);
              break;

          case 4:
              promo4.GetComponent<TimerBtn>().saveTime(4);
              promo4.GetComponent<TimerBtn>().setTime(4);
              break;
      }
  }

  public void setTimersPromos()
  {
      // Uses the same gating as setPromos but only refreshes the countdown text, so setTime needs
      // a start time already saved for each promo that passes.
      if (PlayerPrefs.HasKey("promo") && (PlayerPrefs.GetInt("promo") == 1))
      {
          if (PlayerPrefs.GetInt("promo1") == 1)
          {
              promo1.GetComponent<TimerBtn>().setTime(1);
          }

          if (PlayerPrefs.GetInt("promo2") == 2)
          {
              promo2.GetComponent<TimerBtn>().setTime(2);
          }

          if (PlayerPrefs.GetInt("promo3") == 3)
          {
              promo3.GetComponent<TimerBtn>().setTime(3);
          }

          if (PlayerPrefs.GetInt("promo4") == 4)
          {
              promo4.GetComponent<TimerBtn>().setTime(4);
          }
      }
  }

  public void setPromosSeason()
  {
      // Only the master flag and the two season objects change; the individual promoN keys are
      // left as they are.
      PlayerPrefs.SetInt("promo",1);
      promoSeason1.SetActive(true);
      promoSeason2.SetActive(true);
  }
}

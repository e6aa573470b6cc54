/*
 * Controls a season-sale popup that can appear only inside a fixed sale window and at most once
 * every 24 hours after it is closed. Start and ShowWindow run the same check: the sale must be
 * unused (SaleUsed absent or 0) and more than 24 hours must have passed since the stored close
 * time. When the check passes, the stored time is cleared; Start then calls StackSQL.YesAvailable,
 * while ShowWindow opens the window. closeWindow and clickSale both call StackSQL.NoAvailable; the
 * first also stores the close time, and the second sets SaleUsed to 1.
 */
using UnityEngine;

public class CloseWindowSale : MonoBehaviour {

	

	[HideInInspector]
	System.DateTime saleDate = new System.DateTime(2018, 7, 03, 12, 00, 00);
	[HideInInspector]
	System.DateTime endSaleDate = new System.DateTime(2018, 7, 13, 12, 00, 00);

	private double hoursPast;
	private WindowAnimation saleWindowAnimation;

	// Use this for initialization
	void Start () {

		if(PlayerPrefs.HasKey("TimeCloseSaleWin")){
          string value = PlayerPrefs.GetString("TimeCloseSaleWin");
          System.DateTime oldDate;
          if (!System.DateTime.TryParse(value, out oldDate)) oldDate = System.DateTime.MinValue;
          // Hours between now and the stored close time, so closing 30 hours ago gives 30, which
          // passes the > 24 test. An unparsable value becomes MinValue, which gives a huge count
          // that also passes.
          hoursPast = (System.TimeSpan.FromTicks(System.DateTime.Now.Ticks).TotalHours) - (System.TimeSpan.FromTicks(oldDate.Ticks).TotalHours);
          
        }else{
			// With no recorded close, 25 is just enough to pass the > 24 check.
			hoursPast = 25;
		}

		if(System.DateTime.Now >= saleDate && System.DateTime.Now <= endSaleDate){

			if(PlayerPrefs.HasKey("SaleUsed")){
					if( PlayerPrefs.GetInt("SaleUsed") == 0){
						if(hoursPast > 24){
							PlayerPrefs.DeleteKey("TimeCloseSaleWin");
							StackSQL.YesAvailable("SeasonSale");		
						}
					}
			}else{
				if(hoursPast > 24){
					PlayerPrefs.DeleteKey("TimeCloseSaleWin");
					StackSQL.YesAvailable("SeasonSale");
				}
			}
			
				
				
		}
	}

	public void ShowWindow(){
		if(PlayerPrefs.HasKey("TimeCloseSaleWin")){
          string value = PlayerPrefs.GetString("TimeCloseSaleWin");
          System.DateTime oldDate;
          if (!System.DateTime.TryParse(value, out oldDate)) oldDate = System.DateTime.MinValue;
          hoursPast = (System.TimeSpan.FromTicks(System.DateTime.Now.Ticks).TotalHours) - (System.TimeSpan.FromTicks(oldDate.Ticks).TotalHours);
          
        }else{
			hoursPast = 25;
		}
		if(System.DateTime.Now >= saleDate && System.DateTime.Now <= endSaleDate){
			if(PlayerPrefs.HasKey("SaleUsed")){
					if( PlayerPrefs.GetInt("SaleUsed") == 0){
						if(hoursPast > 24){
							PlayerPrefs.DeleteKey("TimeCloseSaleWin");
							openWindow();
						}
					}
			}else{
				if(hoursPast > 24){
					PlayerPrefs.DeleteKey("TimeCloseSaleWin");
					openWindow();	
				}
			}
				
				
		}
	}

	public void closeWindow(){
		
		StackSQL.NoAvailable("SeasonSale");
		
		// Saved with the default DateTime string format so that TryParse in Start and ShowWindow
		// can read it back.
		PlayerPrefs.SetString("TimeCloseSaleWin",System.DateTime.Now.ToString());
		saleWindowAnimation.HideWindow();
	}

	public void openWindow(){
		try{
			// The field is set only here. On the first call it is unset, so this throws, and the
			// catch fetches the WindowAnimation and retries. closeWindow expects this to have run
			// first.
			saleWindowAnimation.ShowWindow();
		}catch{
			saleWindowAnimation = GetComponent<WindowAnimation>();
			saleWindowAnimation.ShowWindow();
		}
		
	}

	public void clickSale(){
		StackSQL.NoAvailable("SeasonSale");
		PlayerPrefs.SetInt("SaleUsed",1);
	}
}

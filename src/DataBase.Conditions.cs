/*
 * Reads a level's settings out of towerTemplateGrid, tracks the win, lose and frequency conditions
 * of the level being played, checks and spends the characters needed to unlock the next level, and
 * sends the remaining win goals to the hint display. getTemplateData reads rows 0 to 2 of the
 * grid, and getTemplateMetaData reads the row just below, row 1 or 3, at the same column.
 * getGridData reads the tower layout from the rows past reservedRows. Condition tables are filled
 * by the set methods, counted down by the update methods and judged by winConditionsAchived and
 * looseConditionsAchived; reaching zero in an update calls back into GameControll.
 * reviewRequerimentsForNextLevel must run before consumeRequerimentsForNextLevel, because it fills
 * consumeChars, dicChars and dicCharsMine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class DataBase : MonoBehaviour {
	
	/// <summary>
	/// Maps a setting name to a boxed value. Three names return fixed floats, "col" returns a fixed
	/// 30, and the rest read one cell of grid rows 0 to 2. Every counted item that checks for zero,
	/// except "arcade", turns a 0 cell into -1, so an absent item and an unknown key look the same
	/// to callers. Callers must unbox to the type actually boxed: the float results cannot be
	/// unboxed straight to int.
	/// </summary>
	public object getTemplateData(string dataKey){
		if(dataKey=="rotationSpeed")
			return 6.0f;
		
		if(dataKey=="upSpeed")
			return 3.0f;
		
		if(dataKey=="npcBaseSpeed")
			return 0.22f;
		
		// These plain settings, down to "moves", return the cell as it is, so a 0 cell stays 0 and
		// is not mapped to -1.
		if(dataKey=="numChars")
			return towerTemplateGrid[0,4];
		
		if(dataKey=="waves")
			return towerTemplateGrid[0,5];
		
		if(dataKey=="towerHealt")
			return towerTemplateGrid[0,6];
		
		if(dataKey=="avalibleMaterials")
			return towerTemplateGrid[0,1];
		
		if(dataKey=="minimunNumBlockSelection")
			return towerTemplateGrid[0,0];
		
		if(dataKey=="ornamentFrecuency")
			return towerTemplateGrid[0,2];
		
		if(dataKey=="ren")
			return towerTemplateGrid[0,3];
		
		// Fixed at 30 and not read from the grid.
		if(dataKey=="col")
			return 30;
		
		if(dataKey=="moves")
			return towerTemplateGrid[0,7];
		
		// c1 to c5 read row 0, columns 8 to 12, while c6 and c7 continue in row 2 at columns 8 and
		// 9.
		if(dataKey=="c1")	{
			if(towerTemplateGrid[0,8]==0)
				return -1;
			else
				return towerTemplateGrid[0,8];
		}
		if(dataKey=="c2"){
			if(towerTemplateGrid[0,9]==0)
				return -1;
			else
				return towerTemplateGrid[0,9];
		}
		if(dataKey=="c3"){
			if(towerTemplateGrid[0,10]==0)
				return -1;
			else
				return towerTemplateGrid[0,10];
		}
		if(dataKey=="c4"){
			if(towerTemplateGrid[0,11]==0)
				return -1;
			else
				return towerTemplateGrid[0,11];
		}
		if(dataKey=="c5"){
			if(towerTemplateGrid[0,12]==0)
				return -1;
			else
				return towerTemplateGrid[0,12];
		}	
		
		if(dataKey=="c6"){
			if(towerTemplateGrid[2,8]==0)
				return -1;
			else
				return towerTemplateGrid[2,8];
		}
		if(dataKey=="c7"){
			if(towerTemplateGrid[2,9]==0)
				return -1;
			else
				return towerTemplateGrid[2,9];
		}

		// A zero cell becomes -1: a "bubbles" cell holding 4 returns 4, and one holding 0 returns
		// -1.
		if(dataKey=="bubbles"){
			if(towerTemplateGrid[0,17]==0)
				return -1;
			else
				return towerTemplateGrid[0,17];
		}
		
		if(dataKey=="balls"){
			if(towerTemplateGrid[0,15]==0)
				return -1;
			else
				return towerTemplateGrid[0,15];	
		}
		if(dataKey=="ices"){
			if(towerTemplateGrid[0,16]==0)
				return -1;
			else
				return towerTemplateGrid[0,16];
		}
		if(dataKey=="jails"){
			if(towerTemplateGrid[0,20]==0)
				return -1;
			else
				return towerTemplateGrid[0,20];
		}
		
		
		if(dataKey=="legos"){
			if(towerTemplateGrid[0,18]==0)
				return -1;
			else
				return towerTemplateGrid[0,18];
		}
		if(dataKey=="colorLegos")
		{
			if(towerTemplateGrid[0,19]==0)
				return -1;
			else
				return towerTemplateGrid[0,19];
		}
		
		if(dataKey=="prisoners"){
			if(towerTemplateGrid[0,13]==0)
				return -1;
			else
				return towerTemplateGrid[0,13];
		}
		if(dataKey=="moneyBoxs")
		{
			if(towerTemplateGrid[0,14]==0)
				return -1;
			else
				return towerTemplateGrid[0,14];
		}
		
		if(dataKey=="pup1")
		{
			if(towerTemplateGrid[0,22]==0)
				return -1;
			else
				return towerTemplateGrid[0,22];	
		}
		if(dataKey=="pup2")
		{
			if(towerTemplateGrid[0,23]==0)
			return -1;
			else
				return towerTemplateGrid[0,23];
		}
		if(dataKey=="pup3")
		{
			if(towerTemplateGrid[0,24]==0)
				return -1;
			else
				return towerTemplateGrid[0,24];
		}
		
		if(dataKey=="rewards"){
			if(towerTemplateGrid[0,25]==0)
				return -1;
			else
				return towerTemplateGrid[0,25];
		}
		
		// "arcade" gives 0 for an empty cell, so it never returns -1; any nonzero cell is returned
		// unchanged.
		if(dataKey=="arcade"){
			if(towerTemplateGrid[1,3]==0)
				return 0;
			else
				return towerTemplateGrid[1,3];	
		}
		if(dataKey=="chars"){
			if(towerTemplateGrid[1,4]==0)
				return -1;
			else
				return towerTemplateGrid[1,4];
		}
		
		if(dataKey=="ironclad"){
			if(towerTemplateGrid[1,5]==0)
				return -1;
			else
				return towerTemplateGrid[1,5];
		}
		
		
		// The row-2 items from here on use columns 10 to 28, and getTemplateMetaData reads their
		// partner values in row 3 at the same columns.
		if(dataKey=="bbombs"){
			if(towerTemplateGrid[2,10]==0)
			    return -1;
			else
				return towerTemplateGrid[2,10];
		}
		if(dataKey=="bchameleons")
		{	
			if(towerTemplateGrid[2,11]==0)
				return -1;
			else
				return towerTemplateGrid[2,11];	
		}
		if(dataKey=="randBlocks")
		{
			if(towerTemplateGrid[2,12]==0)
				return -1;
			else
				return towerTemplateGrid[2,12];
		}
		if(dataKey=="randObjects")
		{
			if(towerTemplateGrid[2,13]==0)
				return -1;
			else
				return towerTemplateGrid[2,13];
		}
		if(dataKey=="toasters")
		{
			if(towerTemplateGrid[2,14]==0)
				return -1;
			else
				return towerTemplateGrid[2,14];
		}
		if(dataKey=="voodieJails")
		{
			if(towerTemplateGrid[2,17]==0)
				return -1;
			else
				return towerTemplateGrid[2,17];
		}
		if(dataKey=="sewingMachines"){
			if(towerTemplateGrid[2,18]==0)
				return -1;
			else
				return towerTemplateGrid[2,18];
		}
		if(dataKey=="sandClocks")
		{
			if(towerTemplateGrid[2,19]==0)
				return -1;
			else
				return towerTemplateGrid[2,19];
		}
		if(dataKey=="secuencers"){
			if(towerTemplateGrid[2,20]==0)
				return -1;
			else
				return towerTemplateGrid[2,20];
		}
		if(dataKey=="magnets"){
			if(towerTemplateGrid[2,21]==0)
				return -1;
			else
				return towerTemplateGrid[2,21];
		}
		if(dataKey=="matchers")
		{
			if(towerTemplateGrid[2,22]==0)
				return -1;
			else
				return towerTemplateGrid[2,22];
		}
		if(dataKey=="ballons"){
			if(towerTemplateGrid[2,23]==0)
				return -1;
			else
				return towerTemplateGrid[2,23];
		}
		if(dataKey=="laserManuals"){
			if(towerTemplateGrid[2,24]==0)
				return -1;
			else
				return towerTemplateGrid[2,24];
		}
		if(dataKey=="randomSecuencers"){
			if(towerTemplateGrid[2,26]==0)
				return -1;
			else
				return towerTemplateGrid[2,26];
		}
		if(dataKey=="voodieBallons"){
			if(towerTemplateGrid[2,25]==0)
				return -1;
			else
				return towerTemplateGrid[2,25];
		}
		if(dataKey=="poolColors"){
			if(towerTemplateGrid[2,15]==0)
				return -1;
			else
				return towerTemplateGrid[2,15];
		}
		if(dataKey=="pool8s"){
			if(towerTemplateGrid[2,16]==0)
				return -1;
			else
				return towerTemplateGrid[2,16];
		}
		if(dataKey=="randBObjects")
		{
			if(towerTemplateGrid[2,27]==0)
				return -1;
			else
				return towerTemplateGrid[2,27];
		}
		if(dataKey=="flyingVoodies")
		{
			if(towerTemplateGrid[2,28]==0)
				return -1;
			else
				return towerTemplateGrid[2,28];
		}
		// The three spawn conditions are spread over [2,29], then row 1 at column 29, then row 1
		// at column 28.
		if(dataKey=="flyingVoodieSpawnCondition1"){
			if(towerTemplateGrid[2,29]==0)
				return -1;
			else
				return towerTemplateGrid[2,29];
		}
		if(dataKey=="flyingVoodieSpawnCondition2"){
			if(towerTemplateGrid[1,29]==0)
				return -1;
			else
				return towerTemplateGrid[1,29];
		}
		if(dataKey=="flyingVoodieSpawnCondition3"){
			if(towerTemplateGrid[1,28]==0)
				return -1;
			else
				return towerTemplateGrid[1,28];
		}


		// star1 to star3 take row 1, columns 0 to 2.
		if(dataKey=="star1"){
			if(towerTemplateGrid[1,0]==0)
				return -1;
			else
				return towerTemplateGrid[1,0];
		}

		if(dataKey=="star2"){
			if(towerTemplateGrid[1,1]==0)
				return -1;
			else
				return towerTemplateGrid[1,1];
		}

		if(dataKey=="star3"){
			if(towerTemplateGrid[1,2]==0)
				return -1;
			else
				return towerTemplateGrid[1,2];
		}

		if(dataKey=="ringLeft"){
			if(towerTemplateGrid[1,6]==0)
				return -1;
			else
				return towerTemplateGrid[1,6];
		}
		
		if(dataKey=="ringRight"){
			if(towerTemplateGrid[1,7]==0)
				return -1;
			else
				return towerTemplateGrid[1,7];
		}
		
		
		
		////SPECIAL CASE FOR EXTRAS MONO BGBAR 
		
		if(dataKey=="moles"){
			if(towerTemplateGrid[0,26]==0)
				return -1;
			else
				return towerTemplateGrid[0,26];
		}
		
		
		// clams through lightSeries run along row 2, columns 1 to 7, just before the c6 and c7
		// cells at columns 8 and 9.
		if(dataKey=="clams"){
			if(towerTemplateGrid[2,1]==0)
				return -1;
			else
				return towerTemplateGrid[2,1];
		}
		
		
		if(dataKey=="targets"){
			if(towerTemplateGrid[2,2]==0)
				return -1;
			else
				return towerTemplateGrid[2,2];
		}
		
		
		if(dataKey=="jellys"){
			if(towerTemplateGrid[2,3]==0)
				return -1;
			else
				return towerTemplateGrid[2,3];
		}
		
		
		if(dataKey=="ufos"){
			if(towerTemplateGrid[2,4]==0)
				return -1;
			else
				return towerTemplateGrid[2,4];
		}
		
		
		if(dataKey=="curtains"){
			if(towerTemplateGrid[2,5]==0)
				return -1;
			else
				return towerTemplateGrid[2,5];
		}


		if(dataKey=="honeyCombs"){
			if(towerTemplateGrid[2,6]==0)
				return -1;
			else
				return towerTemplateGrid[2,6];
		}

		
		if(dataKey=="lightSeries"){
			if(towerTemplateGrid[2,7]==0)
				return -1;
			else
				return towerTemplateGrid[2,7];
		}


		// Any name not matched above falls through to -1, the same value an empty cell gives.
		return -1;
	}

	////SPECIAL CASE FOR EXTRAS MONO
	public object getTemplateMetaData(string dataKey){
		// Returns the second value for an item, from the cell one row below the one
		// getTemplateData reads at the same column. For example, "balls" is read at [0,15] there
		// and at [1,15] here. A 0 cell and an unknown key both give -1.
		if(dataKey=="bubbles"){
			if(towerTemplateGrid[1,17]==0)
				return -1;
			else
				return towerTemplateGrid[1,17];
		}
		if(dataKey=="balls"){
			if(towerTemplateGrid[1,15]==0)
				return -1;
			else
				return towerTemplateGrid[1,15];	
		}
		if(dataKey=="ices"){
			if(towerTemplateGrid[1,16]==0)
				return -1;
			else
				return towerTemplateGrid[1,16];
		}
		if(dataKey=="jails"){
			if(towerTemplateGrid[1,20]==0)
				return -1;
			else
				return towerTemplateGrid[1,20];
		}
		if(dataKey=="legos"){
			if(towerTemplateGrid[1,18]==0)
				return -1;
			else
				return towerTemplateGrid[1,18];
		}
		if(dataKey=="colorLegos")
		{
			if(towerTemplateGrid[1,19]==0)
				return -1;
			else
				return towerTemplateGrid[1,19];
		}
		if(dataKey=="prisoners"){
			if(towerTemplateGrid[1,13]==0)
				return -1;
			else
				return towerTemplateGrid[1,13];
		}
		if(dataKey=="moneyBoxs")
		{
			if(towerTemplateGrid[1,14]==0)
				return -1;
			else
				return towerTemplateGrid[1,14];
		}
		if(dataKey=="pup1")
		{
			if(towerTemplateGrid[1,22]==0)
				return -1;
			else
				return towerTemplateGrid[1,22];	
		}
		if(dataKey=="pup2")
		{
			if(towerTemplateGrid[1,23]==0)
				return -1;
			else
				return towerTemplateGrid[1,23];
		}
		if(dataKey=="pup3")
		{
			if(towerTemplateGrid[1,24]==0)
				return -1;
			else
				return towerTemplateGrid[1,24];
		}
		if(dataKey=="rewards"){
			if(towerTemplateGrid[1,25]==0)
				return -1;
			else
				return towerTemplateGrid[1,25];
		}
		if(dataKey=="bbombs")
		{	
			if(towerTemplateGrid[3,10]==0)
				return -1;
			else
				return towerTemplateGrid[3,10];
		}
		if(dataKey=="bchameleons")
		{	
			if(towerTemplateGrid[3,11]==0)
				return -1;
			else
				return towerTemplateGrid[3,11];	
		}
		if(dataKey=="randBlocks")
		{
			if(towerTemplateGrid[3,12]==0)
				return -1;
			else
				return towerTemplateGrid[3,12];
		}
		if(dataKey=="randObjects")
		{
			if(towerTemplateGrid[3,13]==0)
				return -1;
			else
				return towerTemplateGrid[3,13];
		}
		if(dataKey=="toasters")
		{
			if(towerTemplateGrid[3,14]==0)
				return -1;
			else
				return towerTemplateGrid[3,14];
		}
		if(dataKey=="voodieJails")
		{
			if(towerTemplateGrid[3,17]==0)
				return -1;
			else
				return towerTemplateGrid[3,17];
		}
		if(dataKey=="sewingMachines"){
			if(towerTemplateGrid[3,18]==0)
				return -1;
			else
				return towerTemplateGrid[3,18];
		}
		if(dataKey=="sandClocks")
		{
			if(towerTemplateGrid[3,19]==0)
				return -1;
			else
				return towerTemplateGrid[3,19];
		}
		if(dataKey=="secuencers"){
			if(towerTemplateGrid[3,20]==0)
				return -1;
			else
				return towerTemplateGrid[3,20];
		}
		if(dataKey=="magnets"){
			if(towerTemplateGrid[3,21]==0)
				return -1;
			else
				return towerTemplateGrid[3,21];
		}
		if(dataKey=="matchers")
		{
			if(towerTemplateGrid[3,22]==0)
				return -1;
			else
				return towerTemplateGrid[3,22];
		}
		if(dataKey=="ballons"){
			if(towerTemplateGrid[3,23]==0)
				return -1;
			else
				return towerTemplateGrid[3,23];
		}
		if(dataKey=="laserManuals"){
			if(towerTemplateGrid[3,24]==0)
				return -1;
			else
				return towerTemplateGrid[3,24];
		}
		if(dataKey=="randomSecuencers"){
			if(towerTemplateGrid[3,26]==0)
				return -1;
			else
				return towerTemplateGrid[3,26];
		}
		if(dataKey=="voodieBallons"){
			if(towerTemplateGrid[3,25]==0)
				return -1;
			else
				return towerTemplateGrid[3,25];
		}
		if(dataKey=="poolColors"){
			if(towerTemplateGrid[3,15]==0)
				return -1;
			else
				return towerTemplateGrid[3,15];
		}
		if(dataKey=="pool8s"){
			if(towerTemplateGrid[3,16]==0)
				return -1;
			else
				return towerTemplateGrid[3,16];
		}
		if(dataKey=="randBObjects")
		{
			if(towerTemplateGrid[3,27]==0)
				return -1;
			else
				return towerTemplateGrid[3,27];
		}
		if(dataKey=="flyingVoodies")
		{
			if(towerTemplateGrid[3,28]==0)
				return -1;
			else
				return towerTemplateGrid[3,28];
		}
		// flyingVoodieSpawnRate exists only here; it reads [3,29], the cell below
		// flyingVoodieSpawnCondition1 at [2,29].
		if(dataKey=="flyingVoodieSpawnRate"){
			if(towerTemplateGrid[3,29]==0)
				return -1;
			else
				return towerTemplateGrid[3,29];
		}


		////SPECIAL CASE FOR EXTRAS MONO
		if(dataKey=="moles"){
			if(towerTemplateGrid[1,26]==0)
				return -1;
			else
				return towerTemplateGrid[1,26];
		}
		if(dataKey=="clams"){
			if(towerTemplateGrid[3,1]==0)
				return -1;
			else
				return towerTemplateGrid[3,1];
		}
		if(dataKey=="targets"){
			if(towerTemplateGrid[3,2]==0)
				return -1;
			else
				return towerTemplateGrid[3,2];
		}
		if(dataKey=="jellys"){
			if(towerTemplateGrid[3,3]==0)
				return -1;
			else
				return towerTemplateGrid[3,3];
		}
		if(dataKey=="ufos"){
			if(towerTemplateGrid[3,4]==0)
				return -1;
			else
				return towerTemplateGrid[3,4];
		}
		if(dataKey=="curtains"){
			if(towerTemplateGrid[3,5]==0)
				return -1;
			else
				return towerTemplateGrid[3,5];
		}

		if(dataKey=="honeyCombs"){
			if(towerTemplateGrid[3,6]==0)
				return -1;
			else
				return towerTemplateGrid[3,6];
		}

		if(dataKey=="lightSeries"){
			if(towerTemplateGrid[3,7]==0)
				return -1;
			else
				return towerTemplateGrid[3,7];
		}
		
		// Unmatched names fall through to -1, and this includes plain settings such as "waves"
		// that only getTemplateData knows.
		return -1;
	}


	/// <summary>
	/// True when the frequency stored for key is positive and totalBlocksDestroyed is a whole
	/// multiple of it. With 5 stored, 10 and 15 give true and 12 gives false; 0 also gives true,
	/// since 0 % 5 is 0. A stored 0 or negative value always gives false, and because the positive
	/// test runs first, the modulo never divides by zero.
	/// </summary>
	public bool matchFrecuencyForCondition(string key, int totalBlocksDestroyed){

		if((int)frecuencyConditions[key]>0 && totalBlocksDestroyed % (int)frecuencyConditions[key]==0){
			return true;
		}
		
		return false;	
	
	}
	


	/// <summary>
	/// Returns the stored tutorial text, or null when the stored value is not a string.
	/// </summary>
	public string getTextForTutorial(string dataKey){
		return tutorialsData[dataKey] as string;
	}


	/// <summary>
	/// Same lookup as getTextForTutorial, over the in-game texts.
	/// </summary>
	public string getInGameText(string dataKey){
		return inGameText[dataKey] as string;
	}

	public string getGUI_Text(string dataKey){
		return GUI_Texts[dataKey] as string;
	}


	/// <summary>
	/// Decides nextLevelAvalible for the level after GameControll.instance.level. A nonzero
	/// getFinishedLevel result makes that level available at once and skips the requirement check;
	/// consumeChars keeps the result for consumeRequerimentsForNextLevel.
	/// </summary>
	public void reviewRequerimentsForNextLevel(){
		consumeChars=SQLiteQueriesClass.getFinishedLevel(GameControll.instance.level+1);

		if(consumeChars!=0){
			nextLevelAvalible=true;
			return;
		}

		// Every required character key must be owned in at least the required amount. Needing 3
		// while owning 2 sets the flag false and stops the loop, and an empty requirement list
		// leaves it true.
		dicChars=SQLiteQueriesClass.getRequeriments(GameControll.instance.level+1);
		List<string> list=new List<string>(dicChars.Keys);

		dicCharsMine=SQLiteQueriesClass.getChars();

		nextLevelAvalible=true;
		foreach(string key in list){
			CharClass cClass=dicCharsMine[key];
			if(cClass.Cant<dicChars[key]){
				nextLevelAvalible=false;
				break;
			}
		}
	}

	/// <summary>
	/// Spends what reviewRequerimentsForNextLevel found, using the consumeChars, dicChars and
	/// dicCharsMine values it stored. Only when consumeChars is 0 is each required amount
	/// subtracted from the owned count and written back; owning 5 and needing 3 stores 2. It does
	/// not look at nextLevelAvalible itself.
	/// </summary>
	public void consumeRequerimentsForNextLevel(){

		if(consumeChars==0){
			List<string> list=new List<string>(dicChars.Keys);
			foreach(string key in list){
				int i=dicChars[key];
				CharClass cClass=dicCharsMine[key];

				SQLiteQueriesClass.setChar(key,cClass.Cant-dicChars[key]);

			}
		}
		else{

		}
	}

	/// <summary>
	/// Stores the goal count for one win condition. updateWinCondition only counts positive values
	/// down, and winConditionsAchived treats 0 or below as met, so -1 counts as already met;
	/// mapWinConditions skips it.
	/// </summary>
	public void setWinCondition(string condition, int value){

		int winCond=value;//astype int

		winConditions[condition]=winCond;//condition from MapClass winMap hashtable: color1,color2,color3,color4,color5,color6,color7
		//chars,balls,ices,jails,bbombs,bchameleons,oby1,oby2,oby3 ,bubbles, ironclad
	}

	public void setArcadeFrecuencyInterval(string condition, int value){

		// Only -1 is turned into 0; every other negative value is stored unchanged.
		if(value==-1){//si es -1 lo dejamos en CERO
			value=0;
		}

		int winCond=value;//astype int
		
		frecuencyInterval[condition]=winCond;
	}

	/// <summary>
	/// matchFrecuencyForCondition reads these values; storing 0 or a negative value makes it always
	/// false for that key.
	/// </summary>
	public void setFrecuencyCondition(string condition, int value){

		int winCond=value;//astype int
		
		frecuencyConditions[condition]=winCond;//condition from MapClass winMap hashtable: color1,color2,color3,color4,color5,color6,color7
		//chars,balls,ices,jails,bbombs,bchameleons,oby1,oby2,oby3 ,bubbles, ironclad
	}
	/// <summary>
	/// looseConditionsAchived reports a loss when any stored value is exactly 0, so storing 0 here
	/// counts as lost at once. A -1 never triggers a loss, and updateLooseCondition leaves it
	/// alone.
	/// </summary>
	public void setLooseCondition(string condition, int value){

		int winCond=value;//astype int
		
		looseConditions[condition]=winCond;
	}
	
	/// <summary>
	/// Counts a positive win condition down by amount, clamping at 0, and returns true only when
	/// the key exists and was still positive. With 3 remaining and amount 5, the stored value
	/// becomes 0 and checkConditions runs. Conditions already at 0 or -1 are left as they are,
	/// return false and get no display refresh.
	/// </summary>
	public bool updateWinCondition(string condition, int amount){

		if (winConditions.ContainsKey(condition)){
			
			int winCond=(int)winConditions[condition];
			
			if(winCond>0){//if still has positive value, should be updated
				
				winCond-=amount;
				
				if(winCond<0){//we dont need negative number values, they wont be a condition to win!. in case that happen we bring it back to zero
					winCond=0;
				}
				
				winConditions[condition]=winCond;
				
				if(winCond<=0){
					GameControll.instance.checkConditions();
				}
				
				// Runs after every counted update, not only when a goal is met, so the shown
				// counts stay current.
				GameControll.instance.cameraControll.mapWinConditions();
				return true;
			}
			
		} else
			Debug.Log("MISING CONDITION KEY "+ condition);

		
		return false;

	}
	
	
	/// <summary>
	/// Counts a positive lose condition down by amount, clamping at 0. With 2 left and amount 1 it
	/// becomes 1 and nothing else happens; a second call reaches 0 and asks GameControll for a
	/// delayed check. Values at 0 or below are left unchanged.
	/// </summary>
	public void updateLooseCondition(string condition,int amount){
		
		int loseCond=(int)looseConditions[condition];//the condition example "destroyedBlockLimit"
		
		if(loseCond>0){//if still has positive value, should be updated
			
			loseCond-=amount;
			
			if(loseCond<0){//we dont need negative number values, they wont be a condition to win!. in case that happen we bring it back to zero
				loseCond=0;
			}
			
			looseConditions[condition]=loseCond;
			
			if(loseCond<=0){//si la estamos actualizando y llego a zero validamos la carita
				GameControll.instance.checkConditionsDelayed();
			}
		}

	}
	
	
	/// <summary>
	/// In arcade mode (arcadeMode not 0) this always returns false. Otherwise, when typeGameplay is
	/// 0, winChars must also be above 0, and every win condition must be 0 or below. Because -1
	/// passes that test, unused conditions never block a win, and an empty table counts as won.
	/// </summary>
	public bool winConditionsAchived(){

		if(GameControll.instance.arcadeMode==0){/////IF normal mode

			//SPECIAL CASE FOR CHARS RESCUE
			if(GameControll.instance.typeGameplay==0){

				if(GameControll.instance.winChars<=0){
					return false;
				}

			}else{
			}

			
			foreach (DictionaryEntry entry in winConditions){//we check every condition
				if((int)entry.Value>0){//if any of the values still not in zero then win is NOT avalible
					return false;
				}
			}
			return true;//if all conditions are equal or less to 0 then the player won!!! yahuu
		
		}
		else{
			return false;
		}

	}
	
	/// <summary>
	/// The gameplay type picks one extra loss test before the table is checked. For typeGameplay 0,
	/// the player loses when winChars is 0 or below and leftChars is 0; for any other type, the
	/// player loses when winChars reaches towerHealt. After that, any lose condition at exactly 0
	/// means a loss, and negative values are ignored.
	/// </summary>
	public bool looseConditionsAchived(){

		//SPECIAL CASE FOR CHARS RESCUE
		if(GameControll.instance.typeGameplay==0){

			if(GameControll.instance.winChars<=0 && GameControll.instance.leftChars==0){
				return true;
			}

		}else{

			if(GameControll.instance.winChars>=GameControll.instance.towerHealt){
				return true;
			}

		}
		
		foreach (DictionaryEntry entry in looseConditions){//we check every condition
			if((int)entry.Value==0){//if any of the values reached zero then the player lost
				return true;
			}
		}
		return false;//no condition reached zero, the player has not lost yet

	}
	
	
	
	
	
	/// <summary>
	/// Always allows extra moves.
	/// </summary>
	public bool canGetExtraMoves(){
		return true;
	}

	/// <summary>
	/// True when row ro lies in the band of tower rows the template covers, which is the top
	/// rowCountTmp - reservedRows rows of getRen(). With getRen() 10, rowCountTmp 6 and
	/// reservedRows 4 there are 2 template rows, so ro+1 must be above 8 and at most 10, which
	/// accepts ro 8 and 9. When there are no rows past the reserved ones, it always returns false.
	/// </summary>
	public bool validRowTemplate(int ro){
		if(rowCountTmp <= reservedRows) return false; // there isn't any template set
		if(ro+1 > GameControll.instance.towerControll.getRen()-(rowCountTmp-reservedRows) && ro+1 <= GameControll.instance.towerControll.getRen()){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reads the template cell for tower row ro and column co. Tower rows count upward while
	/// template rows count downward after the reserved ones: with getRen() 10 and reservedRows 4,
	/// ro 9 reads row 4 and ro 8 reads row 5. Call it only for rows that validRowTemplate accepts,
	/// since for lower rows the index goes past the rowCountTmp rows.
	/// </summary>
	public int getGridData(int ro,int co){
		int getData = towerTemplateGrid[(GameControll.instance.towerControll.getRen() - (ro+1))+ reservedRows,co]; //because we are going down the tower but incrementing the rows
		return getData;
	}

	/// <summary>
	/// Grows with group size. With blockValue 10, 3 blocks give 2*10 + 3*8.3 = 44.9, and a single
	/// block gives only 8.3 because the first term becomes 0.
	/// </summary>
	public float calcComboValue(int blocks){
		float comboValue=(blocks - 1)*blockValue+(blocks * 8.3f);
		return comboValue;
	}

	/// <summary>
	/// Fills hint slots in order, one for each win condition whose value is above -1, passing that
	/// condition's fixed code and its remaining count. Conditions already at 0 still take a slot.
	/// The order of the checks below decides which goal lands in which slot.
	/// </summary>
	public void mapWinConditions(HintsManager hints_manager){

		int t=0;
		int v=0;

		// color1 to color5 use codes 8 to 12 (8+i), while color6 and color7 further down use 108
		// and 109.
		for(int i=0;i<5;i++){
			v=(int)winConditions["color"+(i+1)];

			if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(8+i,v);
				t++;
			}
		}
		
		v=(int)winConditions["bubbles"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(17,v);
			t++;
		}	
		
		v=(int)winConditions["pup1"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(22,v);
			t++;
		}		
		v=(int)winConditions["pup2"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(24,v);
			t++;
		}
		v=(int)winConditions["pup3"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(25,v);
			t++;
		}
		v=(int)winConditions["balls"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(15,v);
			t++;
		}
		v=(int)winConditions["ices"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(16,v);
			t++;
		}
		v=(int)winConditions["jails"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(20,v);
			t++;
		}
		v=(int)winConditions["legos"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(18,v);
			t++;
		}
		v=(int)winConditions["colorLegos"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(19,v);
			t++;
		}
		v=(int)winConditions["prisoners"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(13,v);
			t++;
		}
		v=(int)winConditions["moneyBoxs"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(14,v);
			t++;
		}
		v=(int)winConditions["chars"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(4,v);
			t++;
		}
		v=(int)winConditions["color6"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(108,v);
			t++;
		}
		v=(int)winConditions["color7"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(109,v);
			t++;
		}

		v=(int)winConditions["bbombs"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(110,v);
			t++;
		}
		v=(int)winConditions["bchameleons"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(111,v);
			t++;
		}
		v=(int)winConditions["randBlocks"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(112,v);
			t++;
		}
		v=(int)winConditions["randObjects"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(113,v);
			t++;
		}
		v=(int)winConditions["toasters"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(114,v);
			t++;
		}
		v=(int)winConditions["poolColors"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(115,v);
			t++;
		}
		v=(int)winConditions["voodieJails"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(116,v);
			t++;
		}
		v=(int)winConditions["sewingMachines"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(200,v);
			t++;
		}
		v=(int)winConditions["sandClocks"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(210,v);
			t++;
		}
		v=(int)winConditions["secuencers"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(220,v);
			t++;
		}
		v=(int)winConditions["magnets"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(230,v);
			t++;
		}
		v=(int)winConditions["matchers"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(240,v);
			t++;
		}
		v=(int)winConditions["ballons"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(250,v);
			t++;
		}
		v=(int)winConditions["laserManuals"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(260,v);
			t++;
		}
		v=(int)winConditions["randomSecuencers"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(310,v);
			t++;
		}
		v=(int)winConditions["randBObjects"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(320,v);
			t++;
		}
		v=(int)winConditions["flyingVoodies"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(330,v);
			t++;
		}
		v=(int)winConditions["rewards"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(370,v);
			t++;
		}
		
		v=(int)winConditions["moles"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(510,v);
			t++;
		}
		v=(int)winConditions["clams"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(520,v);
			t++;
		}
		v=(int)winConditions["targets"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(530,v);
			t++;
		}
		v=(int)winConditions["jellys"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(540,v);
			t++;
		}
		v=(int)winConditions["ufos"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(550,v);
			t++;
		}
		v=(int)winConditions["curtains"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(560,v);
			t++;
		}
		v=(int)winConditions["honeyCombs"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(570,v);
			t++;
		}
		v=(int)winConditions["lightSeries"];
		if(v>-1){
			hints_manager.m_hintsArray[t].setNewVal(580,v);
			t++;
		}

		// Slots below 4 that were not filled are cleared with code 0 and value 0, so no earlier
		// value stays in them. When 4 or more goals were written, nothing is cleared.
		for (; t < 4; t++) {
			hints_manager.m_hintsArray[t].setNewVal(0,0);
		}
	}
}

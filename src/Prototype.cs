/*
 * Builds a ring-shaped grid of ren by col blocks, lets the player drag-select chains of
 * same-coloured blocks, and after each touch release walks the NPCs along paths found over the
 * grid. After creation, block colours are evened out once, and four columns of the lowest three
 * rows are made static. On touch up, a long enough chain is told to open or close. Then, for each
 * NPC, a goal cell is picked, a value field is flooded from it back to the NPC, and the NPC climbs
 * that field to get its walk path. pathValue and visited on each Block hold the shared search
 * state and are reset per NPC.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Prototype : MonoBehaviour {

	public Transform[] NpcChars;
	[HideInInspector]
	public Transform npcChar;
	public Transform[] gajos;

	ArrayList selectedBlocks = new ArrayList ();
	GameObject lastSelectedBlock;
	GameObject[,] blockGrid;
	public int minimunNumBlockSelection = 3;
	public int ren = 20;
	public int col = 30; 
	public float colHeight = 0.21f; 


	// Use this for initialization
	void Start () {
		CreateCilinder();

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	#region //Life Cycle

	/// <summary>
	/// With col 30, each column turns 12 degrees about the vertical axis and rows stack colHeight
	/// apart, giving ren × col = 600 instances with the defaults.
	/// </summary>
	void CreateCilinder(){
		float angle = 360f / col;
			blockGrid = new GameObject[ren, col];
			for (int j = 0; j < col; j++) {
				for (int i = 0; i < ren; i++) {
					blockGrid [i, j] = Instantiate (gajos [0], new Vector3 (0, i * colHeight, 0), Quaternion.Euler (0, j * angle, 0)).gameObject;
				}
			}

		StartCoroutine (initCoroutine ());
	}

	void CreateStaticWalls () {
		int offset;
		// With col 30, step is 30/8 = 3, and the wall columns are 3, 10, 17 and 24 (integer
		// division), about a quarter turn apart. ren must be at least 3.
		int step = offset =(col/8);
		for (int i = 0; i < 3; i++) {
			offset=step;
			blockGrid [i, offset].GetComponent<Block>().setStatic(true,false,true);
			 offset=(col/4)+step;
			blockGrid [i, offset].GetComponent<Block>().setStatic(true,false,true);
			 offset=(col/4*2)+step;
			blockGrid [i, offset].GetComponent<Block>().setStatic(true,false,true);
			 offset=(col/4*3)+step;
			blockGrid [i, offset].GetComponent<Block>().setStatic(true,false,true);
		}
	}

	/// <summary>
	/// The wait places colour smoothing and walls at least a frame after creation, so the new
	/// Blocks have run their own Start first.
	/// </summary>
	IEnumerator initCoroutine(){

		yield return new WaitForSeconds (.1f);
		selectedBlocks = new ArrayList ();
		reduceFragmentation ();
		CreateStaticWalls ();
	}

		#endregion

	/// <summary>
	/// Removing before adding keeps repeated enables from subscribing twice. OnDestroy removes the
	/// handlers so the static events do not call into a destroyed object.
	/// </summary>
	void OnEnable(){
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDestroy(){
		EasyTouch.On_TouchDown -= On_TouchDown;	
		EasyTouch.On_TouchUp -= On_TouchUp;
	}


	#region //Touch Callback

	//EasyTouch
	/// <summary>
	/// OnTouchDown is called when the pointer select something when actives EasyTouch.instance.enable = false
	/// </summary> 
	void On_TouchDown(Gesture gesture){
		// The chain is extended only with a block of the tail's colour that is neither static nor
		// already in the chain. Touching the tail again does nothing, and anything else, including
		// empty space, drops the whole chain.
		if (EasyTouch.GetAutoUpdatePickedObject () == false) {
			GameObject t = gesture.GetCurrentPickedObject();
			
			if( t!=null && t.GetComponent<Block>()!=null  ){
				if(lastSelectedBlock!= t ){
					if(lastSelectedBlock==null){
						lastSelectedBlock = t;
						selectedBlocks = new ArrayList ();
						lastSelectedBlock.GetComponent<Block>().alreadySelected =true;
						selectedBlocks.Add (lastSelectedBlock);

					}else if(lastSelectedBlock.GetComponent<Block>().color == t.GetComponent<Block>().color && !t.GetComponent<Block>().staticBlock && !t.GetComponent<Block>().alreadySelected){
						lastSelectedBlock = t;
						lastSelectedBlock.GetComponent<Block>().alreadySelected =true;
						selectedBlocks.Add (lastSelectedBlock);
					}else{
						resetSelection ();
					}
				}
			}else{
				resetSelection ();
			}
		}
	}

	/// <summary>
	/// OnTouchUp is called when the pointer is no more over the current selected object
	/// 
	/// </summary>
	void On_TouchUp(Gesture gesture){
		// Chain members get their 1-based position and the chain length, for example 2 of 4. The
		// NPC search and the reset run even when the chain is too short.
		if(selectedBlocks.Count>= minimunNumBlockSelection){
			int count = 0;
			foreach (GameObject g in selectedBlocks) {
				count ++;
				g.GetComponent<Block>().OpenCloseDelayed(count,selectedBlocks.Count);
			}
		}
		StartCoroutine (npcPathCoroutine());
		resetSelection ();

	}

	#endregion

	/// <summary>
	/// For NPC k, the cells of NPCs 0..k-1 are marked visited after the reset, so this search
	/// cannot pass through them. Goal candidates are tried from the top down until the flood
	/// reaches the NPC or the candidate row is 0. The NPC then follows whatever field was left.
	/// </summary>
	IEnumerator npcPathCoroutine(){
		bool findNpc = false;
		//find Npc
		for(int k=0;k<NpcChars.Length;k++){
			resetPath ();
			markNpcsPosition (k);
			npcChar = NpcChars[k];
			findNpc = false;
			
			//NPC look for blocks
			Vector2 top;
			do {
			 	 top =	npcLookForNonVisitHigerOpenBlock ();
				findNpc = lookPathGoalToNpc ((int)(top.x + 1), (int)top.y, (ren * col));
			} while( top.x != 0 && !findNpc ); 

			npcFollowPath();
		}

		yield return new WaitForSeconds (.1f);
	}

	void markNpcsPosition (int actual) {
		for(int k=0;k<actual;k++){
			blockGrid [NpcChars [k].GetComponent<NPC> ().ren, NpcChars [k].GetComponent<NPC> ().col].GetComponent<Block> ().visited = true;
		}
	}

	void resetSelection(){
		lastSelectedBlock = null;
		foreach (GameObject g in selectedBlocks) {
			g.GetComponent<Block>().alreadySelected=false;
		}
		selectedBlocks = new ArrayList ();
	}

	/// <summary>
	/// Scans from row ren-2 downward, left to right, for an open, unvisited cell whose upper
	/// neighbour is not open. It marks that cell visited and returns it as (row, column); (0, 0)
	/// means none was found.
	/// </summary>
	Vector2 npcLookForNonVisitHigerOpenBlock (){
		for (int i = ren-2 ; i >= 0 ; i--) {
			for (int j = 0 ; j < col; j++) {
				if(blockGrid [i,j].GetComponent<Block> ().open && !blockGrid [i,j].GetComponent<Block> ().visited && !blockGrid [i+1,j].GetComponent<Block> ().open){
					blockGrid [i,j].GetComponent<Block> ().visited = true;
					return new Vector2( i, j);
				}
			}
		}
		return new Vector2 (0, 0);
	}

	void resetPath () {
		for(int i = 0; i < ren; i ++){
			for( int j = 0; j < col; j ++){
				blockGrid [i,j].GetComponent<Block> ().pathValue = 0;
				blockGrid [i,j].GetComponent<Block> ().visited = false;
			}
		}
	}

	int lookPathPlayerToGoal(int r,int c , int val){
		if(!blockGrid [r,c].GetComponent<Block> ().open){
			blockGrid [r,c].GetComponent<Block> ().pathValue = val;
			blockGrid [r,c].GetComponent<Block> ().visited = true;
		}
		return val;
	}
		
	/// <summary>
	/// Depth-first flood from the goal: the first cell gets ren × col (600 by default), and each
	/// step gets one less, so a cell three steps away gets 597. visited stops revisits, so values
	/// follow this search's order, not necessarily the fewest steps. Because |= does not
	/// short-circuit, all four branches are still walked after the NPC is found.
	/// </summary>
	bool lookPathGoalToNpc (int r, int c, int val) {
		bool result = false;
		if(isValidBlock (r ,c)){
			blockGrid [r,c].GetComponent<Block>().pathValue = val;
			blockGrid [r,c].GetComponent<Block> ().visited = true;
			if(isThereAnNPC (r ,c)){
				return true;
			}

			result |= lookPathGoalToNpc(r + 1, c,  val - 1); 
			result |= lookPathGoalToNpc(r - 1, c,  val - 1); 
			result |= lookPathGoalToNpc(r, rightBlock(c),  val - 1); 
			result |= lookPathGoalToNpc(r, leftBlock(c),  val - 1);

			return result;
		}else{
			return false;
		}
	}

	bool isThereAnNPC (int r , int c){
		if(npcChar.GetComponent<NPC> ().ren == r && npcChar.GetComponent<NPC> ().col == c){
			return true;
		}
		return false	;
	}

	/// <summary>
	/// A cell qualifies if it is inside the grid, not open, unvisited, and supported according to
	/// isThereFloor or isThereEdge. Row 0 always counts as supported.
	/// </summary>
	bool isValidBlock( int r , int c) {
		if( (r>=0 && r< ren ) && ( c >=0 && c <col ) ){
			
			if(!blockGrid [r ,c].GetComponent<Block> ().open && !blockGrid [r ,c].GetComponent<Block> ().visited ){

				if(isThereFloor(r, c)||isThereEdge(r,c)){
					return true;
				}
			}
			return false;
		}else{
			return false;
		}
	}


	bool isThereFloor (int r , int c ) {
		if(r<=0){
			return true;
		}else if(blockGrid [r-1 ,c].GetComponent<Block> ().open){
			return true;
		}
		return false;
	}

	bool isThereEdge (int r , int c){
		if(r<=0){
			return true;
		}else if( 
			(blockGrid [r-1 ,rightBlock(c)].GetComponent<Block> ().open && !blockGrid [r ,rightBlock(c)].GetComponent<Block> ().open) ||
			(blockGrid [r-1 ,leftBlock(c)].GetComponent<Block> ().open && !blockGrid [r ,leftBlock(c)].GetComponent<Block> ().open)
			
		){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Columns wrap around the ring, so right of col-1 is 0 and left of 0 is col-1. Rows instead
	/// clamp at 0 and ren-1 in upBlock and downBlock.
	/// </summary>
	int rightBlock(int c) {
		if( c < col-1){
			return (c+1);
		}else {
			return 0;
		}	
	}

	int leftBlock(int c){
		if( c >0){
			return (c-1);
		}else {
			return (col-1);
		}	
	} 

	int upBlock(int r){
		if( r < ren-1){
			return (r+1);
		}else {
			return (r);
		}	
	}

	int downBlock(int r){
		if( r > 0){
			return (r-1);
		}else {
			return (0);
		}	
	}


	/// <summary>
	/// 
	/// *****************DEBUG FUNCTION****************
	/// 
	/// </summary> 
	void printManhathan (){
		string toPrint = string.Empty;
		for(int i = ren - 1; i >=0; i --){
			for( int j = 0; j < col; j ++){
				// Adding 1000 prints path values 0 to 600 as 1000 to 1600, keeping the columns
				// equally wide. Rows print top first.
				toPrint = toPrint+" "+(blockGrid [i,j].GetComponent<Block> ().pathValue + 1000);
			}
			print (toPrint+ " \n");
			toPrint = string.Empty;
		}
	}


	void npcFollowPath(){
		npcChar.GetComponent<NPC>().newWalkPath (npcGetShortestPath (npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col));
		npcChar.GetComponent<NPC>().moveOnPath ();
	}

	/// <summary>
	/// Climbs the pathValue field. Each step moves the row by bigger(below, here, above) and the
	/// column by bigger(left, here, right), possibly diagonally, wrapping the indices. It stops
	/// once the path has more than two points and the last two match, meaning no move was chosen,
	/// so the end cell appears twice.
	/// </summary>
	Transform[] npcGetShortestPath (int r, int c) {

		Transform[] arrayAux;
		ArrayList shortest = new ArrayList ();
		bool isComplete = false;

		int finalRen;
		int finalCol;

		int tempR = r;
		int tempC = c;

		shortest.Add (blockGrid [r, c].GetComponent<Block>().walkPoint);
		while (isComplete == false) {
			finalRen = tempR + bigger (blockGrid [downBlock (tempR), tempC].GetComponent<Block>().pathValue, blockGrid [tempR, tempC].GetComponent<Block>().pathValue, blockGrid [upBlock (tempR), tempC].GetComponent<Block>().pathValue);
			finalCol = tempC + bigger (blockGrid [tempR, leftBlock (tempC)].GetComponent<Block>().pathValue, blockGrid [tempR, tempC].GetComponent<Block>().pathValue, blockGrid [tempR, rightBlock (tempC)].GetComponent<Block>().pathValue);

			tempC = (finalCol< 0) ? (col - 1) : finalCol % col;
			tempR = (finalRen< 0) ? (ren - 1) : finalRen % ren;

			shortest.Add (blockGrid [tempR, tempC].GetComponent<Block>().walkPoint);

			if (shortest.Count>2 && shortest [shortest.Count - 1] == shortest [shortest.Count - 2]) {
				isComplete = true;
			}
		}
		arrayAux = new Transform[shortest.Count];
		int cont2 = 0;
		foreach (Transform g in shortest) {
			arrayAux [cont2] = g;
			cont2++;
		}
		npcChar.GetComponent<NPC> ().ren = tempR;
		npcChar.GetComponent<NPC> ().col = tempC;

		return arrayAux;
	}

	/// <summary>
	/// Returns -1, 0 or 1 for whichever of a, b, c is strictly largest, and 0 when all are equal.
	/// For other ties the result depends on b: a=5, b=0, c=5 gives 1, while a=5, b=2, c=5 gives 0.
	/// </summary>
	int bigger (int a, int b, int c) {
		if (a > b && a > c) {
			return -1;
		} else if ((b > a && b > c) || (a == b && b == c)) {
			return 0;
		} else if (c > a && c > b) {
			return 1;
		}
		if (b == 0) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Covers rows 0 to ren-2 only. A block with no same-coloured neighbour takes a random
	/// neighbour's colour, so at that moment it matches at least one neighbour. Later cells see the
	/// colours already changed.
	/// </summary>
	void reduceFragmentation() {
		for (int i = 0; i < ren - 1; i++) {
			
			for (int j = 0; j < col; j++) {
				if (!hasEqualNeighbor (i, j)) {
					blockGrid [i, j].GetComponent<Block>().setMaterial (getRandNeighborColor (i, j));
				}
			} 
		}	
	}

	/// <summary>
	/// Row 0 has no cell below, so only left, right and up are compared there.
	/// </summary>
	bool hasEqualNeighbor(int r, int c){
		if (r > 0) {
			if (blockGrid [r, c].GetComponent<Block>().color == blockGrid [r, leftBlock (c)].GetComponent<Block>().color ||
				blockGrid [r, c].GetComponent<Block>().color == blockGrid [r, rightBlock (c)].GetComponent<Block>().color ||
			    blockGrid [r, c].GetComponent<Block>().color == blockGrid [upBlock (r), c].GetComponent<Block>().color ||
				blockGrid [r, c].GetComponent<Block>().color == blockGrid [downBlock (r), c].GetComponent<Block>().color) {
				return true;
			}
			return false;
		} else {
			if (blockGrid [r, c].GetComponent<Block>().color == blockGrid [r, leftBlock (c)].GetComponent<Block>().color ||
				blockGrid [r, c].GetComponent<Block>().color == blockGrid [r, rightBlock (c)].GetComponent<Block>().color ||
			    blockGrid [r, c].GetComponent<Block>().color == blockGrid [upBlock (r), c].GetComponent<Block>().color) {
				return true;
			}
			return false;
		}
	}

	int getRandNeighborColor(int r, int c) {
		int randDir = 0;
		randDir = (int)Random.Range (0f, 3f);
		switch (randDir) {
		case 0:
			return blockGrid [r, leftBlock (c)].GetComponent<Block>().color;
		case 1:
			return blockGrid [r, rightBlock (c)].GetComponent<Block>().color;
		case 2:
			return blockGrid [upBlock (r), c].GetComponent<Block>().color;
		case 3:
			return blockGrid [downBlock (r), c].GetComponent<Block>().color;
		}

		return blockGrid [r, leftBlock (c)].GetComponent<Block>().color;
	}

	void setStaticDivisionBlocks() {
	}
}

/*
 * Builds the map's edge pieces and answers grid and squad queries for the editor and battle view.
 * Squads are numbered with friendly ones below 100 and enemy ones at 100 or above, stored at index
 * minus 100. Three grids are used: whole tiles (tilesX wide, from 13 + floor(x) and 7 - floor(z)),
 * half-unit corner cells (56 wide, from 26 + 2x and 16 - 2z) and third-unit path cells (84 wide).
 * Selection, button layout, join highlighting, fight panels, terrain speed, enemy visibility and
 * flag occupancy are all read from or written to the shared per-squad arrays.
 */
using UnityEngine;

public partial class EditorGUIScript : MonoBehaviour {
	 	
	/// <summary>
	/// Walks every tile and compares it with its right neighbour (n+1) and lower neighbour
	/// (n+tilesX), placing side pieces on the shared edge only where the corner cells along that
	/// edge are all -1 or match the type being drawn.
	/// </summary>
	public virtual void AddSides ()
	{
		int n;
		int t;
		int t2;
		int t3;
		int t4;
		int b0;
		int b1;
		int b3;
		int b5;
		int b10;
		int b11;
		int n1;
		int n2;
		
		// Stops one short of totalSize so tileData[n+1] is always in range.
		for(n = 0; n < totalSize - 1; n++)
		{
			b3 = 0;
			b1 = 0;
			b0 = 0;
			b5 = 0;
			b10 = 0;
			b11 = 0;
			
			// Marks tiles near the end of the array so tileData[n+tilesX] is not read there.
			if(n > totalSize - tilesX - 2)
				b3 = 1;
			
			// Blocks the right-neighbour pieces when n%28 is 27, so no piece joins a row's last
			// tile to the first tile of the next row.
			if(n%28 == 27)
				b0 = 1;
			
			t = tileData[n+1];
			if(t == 5)
				b1 = 1;
			
			// Codes above 4 are shifted down by one, so after this step 5 < value < 9 means
			// original codes 6 to 9.
			if(t > 4)
				t--;
			
			t2 = 0;
			if(b3 == 0)
			{
				t2 = tileData[n+tilesX];
				if(t2 == 5)
					b3 = 1;
				
				if(t2 > 4)
					t2--;
			}
			
			t3 = tileData[n];
			if(t3 == 5)
				b10 = 1;
			
			if(t3 > 4)
				t3--;
				
			// Index of tile n's top-left corner cell in a grid twice as wide and twice as tall; +1
			// and +2 step across, +tilesX*2 is the next corner row and +tilesX*4 is the lower
			// tile's top row. For tilesX 28, n = 30 (column 2, row 1) gives 60 + 56 = 116, which
			// is row 2, column 4 of the 56-wide grid.
			t4 = n*2 + (n/tilesX)*tilesX*2;
			
			//top?		
			if(t > 4 && t < 9 && t3 != t && cornerData[t4+2] == -1 && cornerData[t4+2+tilesX*2] == -1 && b1 == 0 && b0 == 0)
			{
				// The piece sits on tile n, rotated 270, drawn with the right neighbour's type.
				PlaceSidePiece(270,n,t);
				
				// Records that this edge is taken, so the middle block does not add the 90-degree
				// piece on it as well.
				b5 = 1;
			}
				
				
			//bottom?		
			if(t2 > 4 && t2 < 9 && t3 != t2 && cornerData[t4+tilesX*4] == -1 && cornerData[t4+1+tilesX*4] == -1 && b3 == 0)
			{
				PlaceSidePiece(0,n,t2);
				
				b11 = 1;
			}
			
			//middle?
			if(t3 > 4 && t3 < 9 && b10 == 0)
			{
				// The tile's own type is drawn onto the neighbours' edges: 90 degrees on n+1 for
				// the right edge and 180 on n+tilesX for the lower edge, each only if the edge is
				// still free.
				if(t3 != t && n%tilesX != 27 && cornerData[t4+1] == -1 && cornerData[t4+1+tilesX*2] == -1 && b5 == 0)
					PlaceSidePiece(90,n+1,t3);
					
				if(t3 != t2 && cornerData[t4+tilesX*2] == -1 && cornerData[t4+1+tilesX*2] == -1 && b11 == 0)
					PlaceSidePiece(180,n+tilesX,t3);
			}
			
			//rando
				
			if(t3 < 5 && t < 5 && t3 != t && n%tilesX != 27 && b10 == 0 && b1 == 0)
			{	
				// n1 means the piece can take this tile's type (the near corners are free and the
				// far ones are free or already this type); n2 is the same test with the
				// neighbour's type.
				n1 = 0;
				n2 = 0;
				
				if(cornerData[t4+1] == -1 && cornerData[t4+1+tilesX*2] == -1)
					if(cornerData[t4+2] == -1 || cornerData[t4+2] == t3)
						if(cornerData[t4+2+tilesX*2] == -1 || cornerData[t4+2+tilesX*2] == t3)
							n1 = 1;
							
				if(cornerData[t4+2] == -1 && cornerData[t4+2+tilesX*2] == -1)
					if(cornerData[t4+1] == -1 || cornerData[t4+1] == t)
						if(cornerData[t4+1+tilesX*2] == -1 || cornerData[t4+1+tilesX*2] == t)
							n2 = 1;
							
				if(n1 == 1 && n2 == 1)
				{
					// When both sides qualify, a coin flip picks whose type forms the edge.
					if(Random.value < 0.5f)
						PlaceSidePiece(90,n+1,t3);
					else
						PlaceSidePiece(270,n,t);
				}
				else if(n1 == 1)
					PlaceSidePiece(90,n+1,t3);
			
				else if(n2 == 1)
					PlaceSidePiece(270,n,t);
			}
			
			// Same choice as above, for the lower edge with t2 and the corner rows tilesX*2 and
			// tilesX*4 below.
			if(t3 < 5 && t2 < 5 && t3 != t2 && b10 == 0 && b3 == 0)
			{	
				n1 = 0;
				n2 = 0;
				
				if(cornerData[t4+tilesX*2] == -1 && cornerData[t4+1+tilesX*2] == -1)
					if(cornerData[t4+tilesX*4] == -1 || cornerData[t4+tilesX*4] == t3)
						if(cornerData[t4+1+tilesX*4] == -1 || cornerData[t4+1+tilesX*4] == t3)
							n1 = 1;
							
				if(cornerData[t4+tilesX*4] == -1 && cornerData[t4+1+tilesX*4] == -1)
					if(cornerData[t4+tilesX*2] == -1 || cornerData[t4+tilesX*2] == t2)
						if(cornerData[t4+1+tilesX*2] == -1 || cornerData[t4+1+tilesX*2] == t2)
							n2 = 1;
							
				if(n1 == 1 && n2 == 1)
				{
					if(Random.value < 0.5f)
						PlaceSidePiece(180,n+tilesX,t3);
					else
						PlaceSidePiece(0,n,t2);
				}
				else if(n1 == 1)
					PlaceSidePiece(180,n+tilesX,t3);
			
				else if(n2 == 1)
					PlaceSidePiece(0,n,t2);
			}
		}
	}
	
	/// <summary>
	/// Creates one edge object from forestSidePrefab on tile n at rotation pRotation, with the
	/// texture region chosen by type t, a random V step and, for type 3, a U step by map position.
	/// </summary>
	public virtual void PlaceSidePiece (  float pRotation, int  n,  int t)
	{
		 float r;
		 float r1;
		 float r2;
		 float r3;
	
		float nn;
		float yy;
		
		GameObject objA = null;
		
		nn = 0;
		// Picks one of four V offsets (0, 0.0313, 0.0625, 0.0938), each with chance 0.25.
		r2 = Random.value;
		if(r2 < 0.25f)
			nn = 0.0313f;
		else if(r2 < 0.5f)
			nn = 0.0625f;
		else if(r2 < 0.75f)
			nn = 0.0938f;
		
		yy = 0;
		
		if(t == 3)
		{
			// r2 ends as twice the column and r3 as the row; the bands below add 1 to 3 steps of
			// 0.125 to U. With tilesX 28 and n = 60, r2 = 8 and r3 = 2, so only the fourth band
			// matches and yy becomes 0.25.
			r = n*2%(tilesX*2);
			r2 = r;
			r = r/2 - 13;
			
			r1 = n*2/(tilesX*2);
			r3 = r1;
			r1 = 7.5f - r1/2;
			
			//forest
			if(r2 >= 16 && r2 < 24 || r2 >= 32 && r2 < 40)
				if(r3 >=8 && r3 < 24)
				{
					yy += 0.125f;
					// The first matching band wins; the jump skips all later bands.
					goto outhouse;
				}
				
			if(r2 >= 20 && r2 < 36)
				if(r3 < 8 || r3 >= 24)
				{
					yy += 0.125f;
					goto outhouse;
				}
			
			if(r2 >= 6 && r2 < 16 || r2 >= 40 && r2 < 50)
				if(r3 >=8 && r3 < 24)
				{
					yy += 2*0.125f;
					goto outhouse;
				}
				
			if(r2 >= 8 && r2 < 20 || r2 >= 36 && r2 < 48)
				if(r3 < 8 || r3 >= 24)
				{
					yy += 2*0.125f;
					goto outhouse;
				}
			
			if(r2 < 6 || r2 >= 50)
				if(r3 >=8 && r3 < 24)
				{
					yy += 3*0.125f;
					goto outhouse;
				}
			
			if(r2 < 8 || r2 >= 48)
				if(r3 < 8 || r3 >= 24)
					yy += 3*0.125f;
		}
		
		
		outhouse:
		
		r2 = -0.5f;			
		// r2 and r3 are the x and z offsets from the tile's corner; the default is for rotation 0,
		// and 90, 180 and 270 each move the piece to its own edge.
		r3 = -0.875f;
		if(pRotation == 180)
			r3 = -0.11f;
		else if(pRotation == 90)
		{
			r3 = -0.5f;
			r2 = -0.875f;
		}
		else if(pRotation == 270)
		{
			r3 = -0.5f;
			r2 = -0.125f;
		}			
		
		// World x grows with the column from tilesStartX; world z falls by one per row from
		// tilesStartZ.
		r = n%tilesX + tilesStartX ;
		r1 = tilesStartZ - n/tilesX;
		
	
		
		objA = (GameObject) Instantiate(forestSidePrefab);
			
		
		// Names are s0, s1, and so on, from a counter that only grows here.
		objA.name = "s"+numSides;
		numSides++;
		
		
		objA.transform.position = new Vector3(r + r2, 0.005f, r1 + r3);
		objA.transform.localScale = new Vector3(1,1,0.25f);
		
		
		objA.transform.Rotate(Vector3.up * pRotation);
		objA.renderer.material.SetTextureScale("_MainTex",new Vector2(4.84f/4f,1f/4f));
		// The scale shows about a quarter of the texture in each direction; the offset starts at
		// sidesU[t] and sidesV[t] and adds the steps picked above.
		objA.renderer.material.SetTextureOffset("_MainTex",new Vector2(sidesU[t] + yy,sidesV[t] + nn));
		
	
	}
	/// <summary>
	/// Maps a world point to a tile index, or -1 outside the fixed world rectangle. For x = 0.5 and
	/// z = 0.5 it gives 13 + 7*tilesX.
	/// </summary>
	public virtual int GetTileLocation ( float x1, float z1)
	{
		int h;
		
		
		int j1;
		
		int j2;
		
		
		j1 =  (int)(Mathf.Floor(x1)+13);
		j2 =  (int)(Mathf.Floor(-z1)+8);
		h = j1 + j2*tilesX;
		
		// The index is computed first and replaced afterwards, so points outside the rectangle
		// never return a wrapped index.
		if(x1 < -12.8f || x1 > 14.8f || z1 > 7.6f || z1 < -7.7f)
			h = -1;
			
		return h;
	}
	//1 = GRASS
	//2 = HILL
	//3 = FOREST
	//4 = SIDE
	//5 = UNPLACED SIDE
	//6 = MAGIC FOREST
	//7 = MAGIC SIDE
	//8 = FLAG
	//9 = FLAG OUTPOST
	//10 = FLAG CASTLE
	public virtual float GetTerrainSpeedUnderSquad (  int  squadNum)
	{
		int t;
		float cornerSpeed;
		
		float t1;
		float t2;
		float r4 = 1;
	
		// Tile speed: 0.5 on code 2 (0.7 for enemies), 0.25 on 6, 0.1 on 3, 4 and 7, and 1
		// otherwise.
		t = (int) GetTileUnderSquad(squadNum);
		if (tileData[t] == 2)
		{
			r4 = 0.5f;
			if (squadNum > 99)
				r4 = 0.7f;
		}
		else if (tileData[t] == 6)
			r4 = 0.25f;
		else
		if (tileData[t] == 3 || tileData[t] == 4 || tileData[t] == 7)
			r4 = 0.1f;
			
		if(squadNum < 100)
		{	
			// The corner cell under the squad uses the 56-wide half-unit grid.
			t1 = 26 + friendlySquadX[squadNum]*2;
			t2 = 16 - friendlySquadZ[squadNum]*2;
		}
		else
		{	
			t1 = 26 + enemySquadX[squadNum - 100]*2;
			t2 = 16 - enemySquadZ[squadNum - 100]*2;
		}
		
		t1 = Mathf.Floor(t1);
		t2 = Mathf.Floor(t2);
		
		
		t = (int) (t1 + t2 * 56);
		
		cornerSpeed = 0;	
			
		if(cornerData[t] == 0 || cornerData[t] == 1)
		{
			cornerSpeed = 1;
		}
		else if(cornerData[t] == 2)
		{		
			cornerSpeed = 0.5f;
			if(squadNum > 99)
				cornerSpeed = 0.7f;
				
		}
		else
		if(cornerData[t] == 5)
			cornerSpeed = 0.25f;
		
		else
		if(cornerData[t] == 3 || cornerData[t] == 4)
			cornerSpeed = 0.1f;
			
		else
		if(cornerData[t] == 6)
			cornerSpeed = 0.1f;
		
		
		
		// The faster of tile and corner speed is kept, so a corner can only raise speed. A
		// friendly on a code-2 tile (0.5) over corner value 0 moves at 1; corner values not listed
		// stay 0 and leave the tile speed unchanged.
		if(cornerSpeed > r4)
			r4 = cornerSpeed;
		
		
		return r4;
	}
	
	
	
	/// <summary>
	/// Returns the tile code at a world point, then lets the corner cell there change it to 3 for
	/// corner values 3 or 4, or to 7 for value 6. No bounds check is made.
	/// </summary>
	public virtual int GetTileUnderMouse ( float px, float pz)
	{
		float j1;
		float j2;
		
		int t;
		int t1;
		
		j1 = 13 + (int)Mathf.Floor(px);
		j2 = 7 - (int)Mathf.Floor(pz);
		
		t = tileData[(int) (j1 + j2 * tilesX)];
		
		
		j1 = 26 + px * 2;
		j2 = 16 - pz * 2;
		
		t1 = (int) (Mathf.Floor(j1) + Mathf.Floor(j2) * 56);
		
		if(cornerData[t1] == 3 || cornerData[t1] == 4)
			t = 3;
			
		if(cornerData[t1] == 6)
			t = 7;
		
		return t;
	}
	
	/// <summary>
	/// Tile index under a squad, returned as a float; callers cast it back to int.
	/// </summary>
	public virtual float GetTileUnderSquad ( int  squadNum)
	{
		float j1;
		float j2;
		
		if(squadNum > 99)
		{	
			j1 = 13 + (int)Mathf.Floor(enemySquadX[squadNum-100]);
			j2 = 7 - (int)Mathf.Floor(enemySquadZ[squadNum-100]);
		}
		else
		{
			
			j1 = 13 + (int)Mathf.Floor(friendlySquadX[squadNum]);
			j2 = 7 - (int)Mathf.Floor(friendlySquadZ[squadNum]);
		}
			
		
		return j1 + j2 * tilesX;
	}
	
	public virtual float GetCenterTileUnderSquad ( int  squadNum)
	{
		float j1;
		float j2;
		float jj;
		
		if(squadNum > 99)
		{
			j1 = (enemySquadX[squadNum-100]);
			j2 = (enemySquadZ[squadNum-100]);
		}
		else
		{
			
			j1 = (friendlySquadX[squadNum]);
			j2 = (friendlySquadZ[squadNum]);
		}
		
		// Only counts a squad standing in the middle 0.2 to 0.8 of its tile on both axes; the
		// absolute value keeps the band symmetric for negative coordinates.
		jj = Mathf.Abs(j1%1);
		if(jj >= 0.2f && jj <= 0.8f)
		{	
			jj = Mathf.Abs(j2%1);
			if(jj >= 0.2f && jj <= 0.8f)
			{	
				j1 = 13 + (int)Mathf.Floor(j1);
				j2 = 7 - (int)Mathf.Floor(j2);
					
				return j1 + j2 * tilesX;
			}
		}
		
		// Off-centre squads give 0.
		return 0;
	
	}
	
	public virtual float GetTileUnderFlag ( int  flagNum)
	{
		float j1;
		float j2;
		
		
		j1 = 13 + (int)Mathf.Floor(flagX[flagNum]);
		j2 = 7 - (int)Mathf.Floor(flagZ[flagNum]);
			
		
		return j1 + j2 * tilesX;
	}
	
	
	/// <summary>
	/// Third-unit grid, 84 cells wide with rows 0 to 48; x and z are reused as cell coordinates,
	/// and -1 is returned outside.
	/// </summary>
	public virtual int GetPathTileLocation ( float x,  float z)
	{
		int h;
		
		
		
		
		x =  (int)Mathf.Floor((x + 13)*3);
		z =  (int)Mathf.Floor((8 - z)*3);
		
		
		h = (int)(x + z * 84);
		
		if(x < 0 || x > 83 || z < 0 || z > 48)
			h = -1;
			
		return h;
	}
	
	
	public virtual int GetCornerLocation (  int mPosX, int mPosY)
	{
		int h;
		float j1;
		float j2;
	
		// Converts a screen position to the world at the near clip plane and stores it in the
		// field p before taking the corner cell.
		p = camera.ScreenToWorldPoint( new Vector3( mPosX, mPosY, camera.nearClipPlane ) );
    	
		j1 =  Mathf.Floor((p.x + 13)*2);
		j2 = Mathf.Floor((8 - p.z)*2);
		
		h = (int)(j1 + j2 * 56);
		
		// Corner cells form 56 by 32; anything outside returns -1.
		if(j1 < 0 || j1 > 55 || j2 < 0 || j2 > 31)
			h = -1;
		
		
		return h;
	}
 	 	

	
	/// <summary>
	/// Makes squad n the selection and updates the condition bar, size text and fight panel;
	/// friendly squads also get the right-hand buttons and speed toggle.
	/// </summary>
	public virtual void SelectSquad ( int n)
	{
		// The previous selection's fight panel is closed before switching.
		if(selectedSquad != -1)
			if(IsSquadFighting(selectedSquad) != -1)
				HideFightPanel();
		
		if(n < 100)
		{
			conditionBar.Value = friendlySquadCondition[n]/100;
			sizeText.Text = friendlySquadSize[n]+"";
			
			selectedSquad = n;
			ShowRightButtons();
			
			
			if(IsSquadFighting(selectedSquad) != -1)
				ShowFightPanel(selectedSquad,IsSquadFighting(selectedSquad));
			else
				HideFightPanel();
	
			
			
			
			((UIStateToggleBtn)squadSpeedStoneButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(friendlySquadSpeed[selectedSquad]);

			return;
			
		}
		else
		{
			selectedSquad = n;
			n-=100;
			
			HideRightButtons();
			
			// Picking an enemy clears the join candidate and returns its colour to white.
			if(joinSquad != -1)
			{
				friendlyObject[joinSquad].renderer.material.color = Color.white;
				joinSquad = -1;
			}
			
			conditionBar.Value = enemySquadCondition[n]/100;
			sizeText.Text = enemySquadSize[n]+"";
			
			// ShowFightPanel takes the friendly index first, so for an enemy the fight list value
			// goes first and the enemy index second.
			if(IsSquadFighting(selectedSquad) != -1)
				ShowFightPanel(IsSquadFighting(selectedSquad),selectedSquad - 100);
			else
				HideFightPanel();
			
		}
	}
	
	
	/// <summary>
	/// Lays out the bottom buttons for the selected friendly squad; a fighting squad leaves
	/// everything unchanged.
	/// </summary>
	public virtual void SetupSquad (  )
	{
		int n;
		 int buttonAmount = 5;
		int squadNum;
		Vector3 pos;
		
		tapTimer = 0;
		
		
		squadNum = selectedSquad;
		
		if(IsSquadFighting(squadNum) != -1)
			return;
		
		if(squadNum < 100)
		{
			conditionBar.Value = friendlySquadCondition[squadNum]/100;
			sizeText.Text = friendlySquadSize[squadNum]+"";
			
			((UIStateToggleBtn)squadSpeedButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(friendlySquadSpeed[selectedSquad]);
			((UIStateToggleBtn)squadSpeedStoneButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(friendlySquadSpeed[selectedSquad]);
			
			
			 float squadSpeedButtonSize = 0;
			 float buttonSize = 0;
			 float buttonZ = 1.126f;
			 int buttonOut = -19;
			 GameObject selectedSquadPanel;
			
			
			pos = squadSpeedButton.transform.localPosition;
			pos.z = buttonZ;
			squadSpeedButton.transform.localPosition = pos;
			
			// Buttons are shown by setting z to buttonZ and hidden by moving them to z = -19; each
			// hidden button lowers buttonAmount.
			if(friendlySquadSize[squadNum] > 1)
			{
				pos = squadSplitButton.transform.localPosition;
				pos.z = buttonZ;
				squadSplitButton.transform.localPosition = pos;
			}
			else
			{
				pos = squadSplitButton.transform.localPosition;
				pos.z = buttonOut;
				squadSplitButton.transform.localPosition = pos;
				buttonAmount--;
			}
			
			selectedSquadPanel = GameObject.Find("SelectedSquadPanel");
			pos = selectedSquadPanel.transform.position;
			pos.x = 0.7141f;
			selectedSquadPanel.transform.position = pos;
			
			// Must run before the join button is placed, because it sets joinSquad using squared
			// distance 0.8.
			CanFriendJoin(.8f);
			
			
			pos = squadGroupButton.transform.localPosition;
			pos.z = buttonOut;
			squadGroupButton.transform.localPosition = pos;
			pos = squadUnGroupButton.transform.localPosition;
			pos.z = buttonOut;
			squadUnGroupButton.transform.localPosition = pos;
						
			if(joinSquad != -1)
			{
				pos = squadJoinButton.transform.localPosition;
				pos.z = buttonZ;
				squadJoinButton.transform.localPosition = pos;
			}
			else
			{
				pos = squadJoinButton.transform.localPosition;
				pos.z = buttonOut;
				squadJoinButton.transform.localPosition = pos;
				buttonAmount--;
			}
				
			
			// Both group buttons were hidden above, so exactly one of them is shown here.
			if(friendlySquadGroup[squadNum] == -1)
			{
				pos = squadGroupButton.transform.localPosition;
				pos.z = buttonZ;
				squadGroupButton.transform.localPosition = pos;
			}
			else
			{
				pos = squadUnGroupButton.transform.localPosition;
				pos.z = buttonZ;
				squadUnGroupButton.transform.localPosition = pos;
			}
			
			if(IsSquadFighting(squadNum) != -1)
			{
				pos = squadMoveButton.transform.localPosition;
				pos.z = buttonOut;
				squadMoveButton.transform.localPosition = pos;
				buttonAmount--;
			}
			else
			{
				pos = squadMoveButton.transform.localPosition;
				pos.z = buttonZ;
				squadMoveButton.transform.localPosition = pos;
			}
	
			n = buttonAmount;
			
		
			
			// buttonAmount sets the start x and the step between visible buttons. With 3 buttons,
			// group sits at -4.35, the move icon at 1.15 and the speed button at 6.65 + 0.5 =
			// 7.15.
			if(n == 1)
			{
				squadSpeedButtonSize = 3.9f;
				buttonSize = 0.15f;
			}
			else if(n == 2)
			{
				squadSpeedButtonSize = 6.5f;
				buttonSize = -2.35f;
			}
			else if(n == 3)
			{
				squadSpeedButtonSize = 5.5f;
				buttonSize = -4.35f;
			}
			else if(n == 4)
			{
				squadSpeedButtonSize = 4.5f;
				buttonSize = -5.8f;
			}
			else if(n == 5)
			{
				squadSpeedButtonSize = 3.9f;
				buttonSize = -7.9f;
			}
			
			if(friendlySquadSize[squadNum] > 1)
			{
				pos = squadSplitButton.transform.localPosition;
				pos.x = buttonSize;
				squadSplitButton.transform.localPosition = pos;
				buttonSize += squadSpeedButtonSize;
			}
			if(joinSquad != -1)
			{
				pos = squadJoinButton.transform.localPosition;
				pos.x = buttonSize;
				squadJoinButton.transform.localPosition = pos;
				buttonSize += squadSpeedButtonSize;
			}
			if(friendlySquadGroup[squadNum] == -1)
			{
				pos = squadGroupButton.transform.localPosition;
				pos.x = buttonSize;
				squadGroupButton.transform.localPosition = pos;
			}
			else
			{
				pos = squadUnGroupButton.transform.localPosition;
				pos.x = buttonSize;
				squadUnGroupButton.transform.localPosition = pos;
			}
	
			buttonSize+=squadSpeedButtonSize;
			if(IsSquadFighting(squadNum) == -1)
			{
				pos = moveButtonIcon.transform.localPosition;
				pos.x = buttonSize;
				moveButtonIcon.transform.localPosition = pos;
				buttonSize+=squadSpeedButtonSize;
			}
			
			
			buttonSize+=0.5f;
			
			pos = squadSpeedButton.transform.localPosition;
			pos.x = buttonSize;
			squadSpeedButton.transform.localPosition = pos;
			
			buttonDown = 4;
			
		}
		
		realSelectedSquad = selectedSquad;
		HideFightPanel();
		HideBottomButtons();
	
	}

	
	
	/// <summary>
	/// Finds the nearest other friendly squad that is not deleted and not fighting, and marks it as
	/// joinSquad if its squared distance is below r. Expects selectedSquad to be a friendly index.
	/// </summary>
	public virtual void CanFriendJoin (  float r)
	{
		int n;
		
		float jx;
		float jz;
		int joinNum = 0;
		float n3;
		
		n3 = 100;
		
		for(n = 0;n < numFriendlySquads; n++)
		{	
			if(deletedFriendlySquads[n] == 0 && n != selectedSquad && friendlyFightList[n] == -1)
			{
				// Two squads of size 25 are never offered to each other.
				if(friendlySquadSize[selectedSquad] == 25 && friendlySquadSize[n] == 25)
					continue;
					
				jx = friendlySquadX[n] - friendlySquadX[selectedSquad];
				jx *= jx;
				
				jz = friendlySquadZ[n] - friendlySquadZ[selectedSquad];
				jz *= jz;
				
				jz += jx;
				
				// The best starts at 100, so squads at squared distance 100 or more are never
				// candidates.
				if(jz < n3)
				{
					n3 = jz;
					joinNum = n;
				}
				
			}
			
		}
	
		// The candidate turns light blue and the old one goes back to white; the selection is
		// turned yellow afterwards.
		if(n3 < r)
		{
			if(joinSquad != joinNum)
			{	
				if(joinSquad != -1)
					friendlyObject[joinSquad].renderer.material.color = Color.white;
			
				friendlyObject[joinNum].renderer.material.color = new Color(0.7f,0.7f,1);
			}
		
			joinSquad = joinNum;
		}
		else
		{	
			if(joinSquad != -1)
				friendlyObject[joinSquad].renderer.material.color = Color.white;
		
			joinSquad = -1;
		}
		
		if(selectedSquad != -1)
			if(selectedSquad < 100)
				friendlyObject[selectedSquad].renderer.material.color = Color.yellow;
			else
				enemyObject[selectedSquad-100].renderer.material.color = Color.yellow;
	
	}
	
	/// <summary>
	/// Returns the first enemy on tile s that is not fighting; if every enemy there is fighting,
	/// the last one found; otherwise -1.
	/// </summary>
	public virtual int IsEnemySquadInSquare (  int  s)
	{
		 int n;
		 int joinNum;
		joinNum = -1;
		for(n = 0;n < numEnemySquads; n++)
			if(deletedEnemySquads[n] == 0 && GetTileUnderSquad(n + 100) == s)
				if(IsSquadFighting(n+100) != -1)
					joinNum = n;
				else
					return n;
	
		
		
		return joinNum;
	}
	
	public virtual int IsFriendlySquadInSquare (  int  s)
	{
		 int n;
		 int joinNum;
		joinNum = -1;
		for(n = 0;n < numFriendlySquads; n++)
			if(deletedFriendlySquads[n] == 0 && GetTileUnderSquad(n) == s)
				if(IsSquadFighting(n) != -1)
					joinNum = n;
				else
					
					return n;
		
		
		return joinNum;
	}
	
	/// <summary>
	/// True if any live enemy is on a tile next to t: t±1, or offsets 27 to 29 above and below,
	/// which are the rows above and below including diagonals when rows are 28 tiles wide.
	/// </summary>
	public virtual bool EnemySiege (  int  t)
	{
		 int n;
		 int j;
		
		for(n = 0;n < numEnemySquads; n++)
		{	
			if(deletedEnemySquads[n] == 0)
			{
				j = (int)GetTileUnderSquad(n+100);
	
				if(j == t + 1 || j == t - 1 || (j < t + 30 && j > t + 26) || (j > t - 30 && j < t - 26))
				{
					return true;
				}
			}
			
		}
		
		return false;
	}
	
	public virtual bool FriendlySiege (   int  t)
	{
		 int n;
		 int j;
		
		for(n = 0;n < numFriendlySquads; n++)
		{	
			if(deletedFriendlySquads[n] == 0 )
			{
				j = (int)GetTileUnderSquad(n);
				
				
				if(j == t + 1 || j == t - 1 || (j < t + 30 && j > t + 26) || (j > t - 30 && j < t - 26) )
				{
					return true;
				}
			}
			
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Nearest live enemy to friendly squad s by squared distance; -1 unless that distance is below
	/// r.
	/// </summary>
	public virtual int IsEnemySquadInRange (  float r,  int  s)
	{
		float x;
		float z;
		int joinNum = 0;
		float n3;
		
		n3 = 100;
		
		for (int n = 0; n < numEnemySquads; n++)
		{	
			if (deletedEnemySquads[n] == 0)
			{	
				// Enemies on code-10 tiles are ignored.
				if(tileData[(int)GetTileUnderSquad(n+100)] == 10)
					continue;
				
				x = (enemySquadX[n] - friendlySquadX[s]);
				x *= x;
				
				z = (enemySquadZ[n] - friendlySquadZ[s]);
				z *= z;
				
				z += x;
				
				if(z < n3)
				{
					n3 = z;
					joinNum = n;
				}
			}
		}

		
		
		if( n3 >= r)
			return -1;
		else
			return joinNum;
	}
	
	public virtual int IsFriendlySquadInRange (  float r,  int  s)
	{
		float x;
		float z;
		int joinNum = 0;
		float n3;
		int tile;
		
		n3 = 100;
		
		// Also sets the enemy's visibility: -10 hides it on code-2 tiles or when it is stopped on
		// code 9, and 0 shows it otherwise, when showSquads is set, or while it is fighting.
		tile = tileData[(int)GetTileUnderSquad(s+100)];
		
		enemySquadVisible[s] = -10;
		if(tile != 2)
			if(tile != 9 || enemySquadSpeed[s] != 0)
				enemySquadVisible[s] = 0;
		
		if(showSquads != 0 || enemyFightList[s] != -1)
			enemySquadVisible[s] = 0;
		
		for (int n = 0; n < numFriendlySquads; n++)
		{	
			if (deletedFriendlySquads[n] == 0)
			{	
				if(tileData[(int)GetTileUnderSquad(n)] == 10)
					continue;
				
				x = (enemySquadX[s] - friendlySquadX[n]);
				x *= x;
				
				z = (enemySquadZ[s] - friendlySquadZ[n]);
				z *= z;
				
				z += x;
				
				// Any counted friendly within squared distance 2.7 reveals it; friendlies on
				// code-10 tiles were skipped and do not.
				if(z < 2.7f)
					enemySquadVisible[s] = 0;
				
				if(z < n3)
				{
					n3 = z;
					joinNum = n;
				}
			}
		}
		
		if( n3 >= r)
			return -1;
		else
			return joinNum;
	}
	
	/// <summary>
	/// Nearest friendly sharing enemy s's fight list value, skipping friendlies with an attached
	/// flag when t is non-zero; -1 if none is within squared distance 100. An enemy with -1 matches
	/// friendlies that are also -1.
	/// </summary>
	public virtual int ClosestFriendlySquadInBattle (  int  s,  int  t)
	{
		 int n;
		float x;
		float z;
		int joinNum = -1;
		float n3;
		
		n3 = 100;
		
		for (n = 0; n < numFriendlySquads; n++)
		{	
			if (deletedFriendlySquads[n] == 0 && friendlyFightList[n] == enemyFightList[s])
			{	
			
				
				if (t != 0 && friendlySquadFlagAttach[n] != -1)
					continue;
				
				x = (enemySquadX[s] - friendlySquadX[n]);
				x *= x;
				
				z = (enemySquadZ[s] - friendlySquadZ[n]);
				z *= z;
				
				z += x;
				
				if(z < n3)
				{
					n3 = z;
					joinNum = n;
				}
			}
		}
		return joinNum;
	}

	public virtual int ClosestEnemySquadInBattle ( int s, int t)
	{
		int n;
		float x;
		float z;
		int joinNum = -1;
		float n3;
		
		n3 = 100;
		
		for (n = 0; n < numEnemySquads; n++)
		{	if (deletedEnemySquads[n] == 0 && enemyFightList[n] == friendlyFightList[s])
			{	

				if (t != 0 && enemySquadFlagAttach[n] != -1)
					continue;
				
				
				x = (enemySquadX[n] - friendlySquadX[s]);
				x *= x;
				
				z = (enemySquadZ[n] - friendlySquadZ[s]);
				z *= z;
				
				z += x;
				
				if(z < n3)
				{
					n3 = z;
					joinNum = n;
				}
			}
		}
		return joinNum;
	}
	
	
	////square to squad
	public virtual int IsSquadAtFlag ( int s,  int a)
	{
		int n;
		 int joinNum ;
		int t;
		int m;
		float x;
		float z;
		float tx, tz;
		
		// Returns the last flag the squad occupies, or an endgame-target flag as soon as one
		// matches; -1 for none.
		joinNum = -1;
		for (n = 0; n < numFlags; n++)
		{	
			// With a = 0, attached flags are skipped; callers pass 1 to count them.
			if (isFlagAttached(n) != -1 && a == 0)
				continue;
			
			t = (int)GetTileUnderFlag(n);
			
			// A flag whose tile holds an opposing squad can't be held.
			if (s < 100)
			{
				if (IsEnemySquadInSquare(t) != -1)
				continue;
			}
			else
			{
				if (IsFriendlySquadInSquare(t) != -1)
				continue;
			}
				
				
			// Types above 5 need the squad centred on the flag's tile.
			if (flagType[n] > 5)
			{
				if (GetCenterTileUnderSquad(s) == t)
				{
					if (s < 100)
					{
						m = playerEndgameGoal;
						
						// The endgame To value replaces the Goal value when set.
						if (playerEndgameTo != -1)
							m = playerEndgameTo;
						
						if (flagType[n] == m)
							return n;
					}
					else
					{
						m = enemyEndgameGoal;
						
						if (enemyEndgameTo != -1)
							m = enemyEndgameTo;
						
						if (flagType[n] == m)
							return n;
					}
					
					joinNum = n;
				}
			}
			else
			{
				
				// On code 8, 9 or 10 tiles the target is the tile centre; otherwise it is the
				// flag's own point.
				if (tileData[t] == 8 || tileData[t] == 9 || tileData[t] == 10)
				{
					tx = (Mathf.Floor (flagX[n]) + 0.5f);
					tz = (Mathf.Floor (flagZ[n]) + 0.5f);
				}
				else
				{
					tx = (flagX[n]);
					tz = (flagZ[n]);
				}
					
				
				
				if (s < 100)
				{	
					x = friendlySquadX[s] - tx;
					z = friendlySquadZ[s] - tz;
				}
				else
				{	
					x = enemySquadX[s - 100] - tx;
					z = enemySquadZ[s - 100] - tz;
				}
				
				x *= x;
				z *= z;
				
				z += x;
				
				// Within about 0.55 units; a target flag returns at once only half the time, so
				// with several flags in reach the result can change between calls.
				if (z < 0.3f)
				{	
					if (s < 100)
					{
						m = playerEndgameGoal;
						
						if (playerEndgameTo != -1)
							m = playerEndgameTo;
						
						if (flagType[n] == m && Random.value < 0.5f)
							return n;
					}
					else
					{
						m = enemyEndgameGoal;
						
						if (enemyEndgameTo != -1)
							m = enemyEndgameTo;
						
						if (flagType[n] == m && Random.value < 0.5f)
							return n;
					}
					
					
					joinNum = n;
				}
			}
		}
		return joinNum;
	}
	
	/// <summary>
	/// Adds up friendly squad sizes at flags of type f. Each squad counts once at most, at
	/// whichever flag IsSquadAtFlag returns.
	/// </summary>
	public virtual int numFriendlyMenAtFlag ( int  f)
	{
		int n;
		int t;
		int j;
		int num = 0;
		 
		
		for(n=0;n<numFlags;n++)
		{
			if(flagType[n] != f)
				continue;
			
			for(j=0;j<numFriendlySquads;j++)
			{
				if(deletedFriendlySquads[j] != 0)
					continue;
				
				t = IsSquadAtFlag(j,1);
				if(t != -1)
					if(t == n)
						num += friendlySquadSize[j];
				
			}
		}
		return num;
	}
	
	public virtual int numEnemyMenAtFlag ( int  f)
	{
		int n;
		int t;
		int j;
		int num = 0;
		 
		
		for(n=0;n<numFlags;n++)
		{
			if(flagType[n] != f)
				continue;
			
			for(j=0;j<numEnemySquads;j++)
			{
				if(deletedEnemySquads[j] != 0)
					continue;
				
				t = IsSquadAtFlag(j+100,1);
				if(t != -1)
					if(t == n)
						num += enemySquadSize[j];
				
			}
		}
		return num;
	}
	
	
	
	/// <summary>
	/// Returns the squad's fight list value; -1 means it is not fighting.
	/// </summary>
	public virtual int IsSquadFighting ( int n1)
	{
		if(n1 < 100)
			return friendlyFightList[n1];
		else
			return enemyFightList[n1-100];
	}

}

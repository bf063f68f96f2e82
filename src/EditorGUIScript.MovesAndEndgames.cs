/*
 * Handles squad interaction on the battle map: it keeps the camera view inside fixed world bounds,
 * turns the mouse position into a world point, tests that point against squads and flags, and
 * selects, tints and routes the chosen squad. Squads share one index space, where values below 100
 * index the friendly arrays and values from 100 up index the enemy arrays at index minus 100.
 * MoveSquads advances each squad one path tile at a time using the shared per-squad position, path
 * and speed arrays that NewDestination and the path code fill. On accumulated scaled-time timers,
 * UpdateFlagCheck attaches mobile flags to squads and tests each side's endgame rule, setting
 * endgame to 1 or 2, and UpdateHideSquads refreshes enemy hiding.
 */
using UnityEngine;

public partial class EditorGUIScript : MonoBehaviour
{
	/// <summary>
	/// Pulls the camera back whenever a screen edge maps outside world x -13..15 or z -8..7.9,
	/// moving it by exactly the overshoot. The screen edges come from cameraMaxX.x, cameraMinX.x,
	/// cameraMaxZ.y and cameraMinZ.y. Right is corrected before left and top before bottom, so if
	/// the view is wider than the range on an axis, the second correction wins.
	/// </summary>
	public virtual void FixScroll ()
	{
		Vector3 aVec;
		aVec = camera.ScreenToWorldPoint(new Vector3(cameraMaxX.x, 0, camera.nearClipPlane));
		if(aVec.x > 15)
		{
			Vector3 cameraPos;
			cameraPos = camera.transform.position;
			// Example: if the right edge maps to x = 15.4, the camera moves 0.4 toward -x, so that
			// edge lands on 15.
			cameraPos.x = camera.transform.position.x - (aVec.x - 15);
			camera.transform.position = cameraPos;
		}
		aVec = camera.ScreenToWorldPoint(new Vector3(cameraMinX.x, 0, camera.nearClipPlane));
		if(aVec.x < -13)
		{
			Vector3 cameraPos;
			cameraPos = camera.transform.position;
			// Example: if the left edge maps to x = -13.5, subtracting (-13.5 + 13) = -0.5 moves
			// the camera 0.5 toward +x.
			cameraPos.x = camera.transform.position.x - (aVec.x + 13);
			camera.transform.position = cameraPos;
		}
		aVec = camera.ScreenToWorldPoint(new Vector3(0, cameraMaxZ.y, camera.nearClipPlane));
		if(aVec.z > 7.9f)
		{   
			Vector3 cameraPos;
			cameraPos = camera.transform.position;
			// The top edge is corrected the same way; an edge at z = 8.2 pulls the camera 0.3
			// toward -z.
			cameraPos.z = camera.transform.position.z - (aVec.z - 7.9f);
			camera.transform.position = cameraPos;
		}
		aVec = camera.ScreenToWorldPoint(new Vector3(0, cameraMinZ.y, camera.nearClipPlane));
		if(aVec.z < -8)
		{                
			Vector3 cameraPos;
			cameraPos = camera.transform.position;
			cameraPos.z = camera.transform.position.z - (aVec.z + 8);
			camera.transform.position = cameraPos;
		} 
	}
	
	/// <summary>
	/// Calls SetupSquad only when the mouse is over a live squad; the hit index is discarded, so
	/// SetupSquad must work from other state.
	/// </summary>
	public virtual void CheckSetUpSquad ()
	{
		int clickedSquad;
		clickedSquad = ClickedOnSquad();
		if(clickedSquad == -1)
			return;
		SetupSquad();
	}
	
	/// <summary>
	/// Changes the selection only when the click hits a squad and a change is warranted: either
	/// squad is an enemy, nothing is selected yet, or the clicked squad is not near the current one
	/// according to IsNearSquad. When IsNearSquad returns true, the selection is kept, but
	/// newSelectedSquad still holds the clicked index.
	/// </summary>
	public virtual void CheckSelectSquad ()
	{
		int clickedSquad;
		float dist;
		clickedSquad = ClickedOnSquad();
		if(clickedSquad == -1)
			return;
		newSelectedSquad = clickedSquad;
		// -400 marks that no drag start is recorded yet, so only the first click stores its world
		// x and z as the drag origin.
		if(dragX == -400)
		{
	    	p = camera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, camera.nearClipPlane));
			dragX = p.x;
			dragZ = p.z;
		}
		// The nearness radius grows with screenRes and zoom; with screenRes 1 and orthographicSize
		// equal to aspectSize[gameAspect], it is 0.12 world units.
		dist = 0.12f * screenRes * camera.orthographicSize / aspectSize[gameAspect];
		if(newSelectedSquad > 99 || selectedSquad > 99 || selectedSquad == -1)
			SelectNewSquad();
		else
		{
			if(IsNearSquad(newSelectedSquad, selectedSquad, dist) == false)
				SelectNewSquad();
		}
	}
	
	/// <summary>
	/// Tints the previously selected squad white and the new one yellow, then commits
	/// newSelectedSquad, which must hold a valid index here because it indexes the object arrays
	/// directly.
	/// </summary>
	public virtual void SelectNewSquad ()
	{
		// If the old selection has been deleted and no drag origin is stored, the old selection is
		// dropped so its object is not re-tinted.
		if(selectedSquad != -1 && dragX == -400)
		{
			if(selectedSquad < 100)
			{
				if(deletedFriendlySquads[selectedSquad] != 0)
					selectedSquad = -1;
			}
			else
			{
				if(deletedEnemySquads[selectedSquad - 100] != 0)
					selectedSquad = -1;
			}
		}
		if(selectedSquad != -1)
		{
			if(selectedSquad < 100)
				friendlyObject[selectedSquad].renderer.material.color = Color.white;
			else 
				enemyObject[selectedSquad - 100].renderer.material.color = Color.white;
		}
		// SelectSquad is given the new index before selectedSquad is updated, so during that call
		// selectedSquad still names the previous squad.
		SelectSquad(newSelectedSquad);
		if(newSelectedSquad < 100)
			friendlyObject[newSelectedSquad].renderer.material.color = Color.yellow;
		else
			enemyObject[newSelectedSquad - 100].renderer.material.color = Color.yellow;
		selectedSquad = newSelectedSquad;
		// Clearing newSelectedSquad marks the pending click as consumed.
		newSelectedSquad = -1;
	}
	
	/// <summary>
	/// Returns the friendly index, the enemy index plus 100, or -1 for no hit. Enemies are tested
	/// only when no friendly box contains the point. When boxes overlap, the squad with the
	/// smallest dx + dz wins; 100 is the starting cap.
	/// </summary>
	public virtual int ClickedOnSquad ()
	{
		int x;
		int retVal = -1;
		float minDist = 100;
		float dx, dz;
		float squadSize, scale;
		float squadRadiusX, squadRadiusZ;
		float squadRadiusOffset, squadRadiusOffsetZ;
		Vector3 p = camera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, camera.nearClipPlane));
		// Clicks on screen rows below cameraMinZ.y never select a squad.
		if(mPosY < cameraMinZ.y)
			return -1;
		// The hit box grows with zoom. With orthographicSize equal to aspectSize[gameAspect],
		// scale is 1.3, which gives radii of 0.845 in x and 1.313 in z before the size factor is
		// applied.
		scale = camera.orthographicSize / aspectSize[gameAspect] * 0.6f + 0.7f;
		squadRadiusX = 0.65f * scale;
		squadRadiusZ = 1.01f * scale;
		// On screens with screenWidth below 6, both radii grow by a further 20%.
		if(screenWidth < 6)
		{
			squadRadiusX	*= 1.2f;
			squadRadiusZ 	*= 1.2f;
		}

		for (x = 0; x < numFriendlySquads; x++)
		{
			if(deletedFriendlySquads[x] != 0)
				continue;
			// The size factor is 1.0 for a squad size of 25, since (100 + 62.5) / 162.5 = 1, and
			// 100 / 162.5 ≈ 0.615 for size 0.
			squadSize = 100 + (friendlySquadSize[x] * 2.5f);
			squadSize /= 162.5f;
			squadRadiusOffset = squadRadiusX * squadSize;
			squadRadiusOffsetZ = squadRadiusZ * squadSize;
			dx = Mathf.Abs(p.x - friendlySquadX[x]);
			// The friendly box centre sits 0.7 of the z radius toward +z from the squad position;
			// the enemy box below is shifted by the full radius.
			dz = Mathf.Abs(p.z - (friendlySquadZ[x] + (squadRadiusOffsetZ * 0.7f)));
		    if(dx < squadRadiusOffset && dz < squadRadiusOffsetZ && ((dx + dz) < minDist))
		    {
	    		retVal = x;
		    	minDist = dx + dz;
	    	}
		}
	    if(retVal != -1)
    		return retVal;
    	else
    	{
			minDist = 100;
			for (x = 0; x < numEnemySquads; x++)
			{
				// Enemies with a nonzero enemySquadVisible value cannot be clicked, in addition to
				// deleted ones.
				if(deletedEnemySquads[x] != 0 || enemySquadVisible[x] != 0)
					continue;
				squadSize = 100 + (enemySquadSize[x] * 2.5f);
				squadSize /= 162.5f;
				squadRadiusOffset = squadRadiusX * squadSize;
				squadRadiusOffsetZ = squadRadiusZ * squadSize;
				dx = Mathf.Abs(p.x - enemySquadX[x]);
				dz = Mathf.Abs(p.z - (enemySquadZ[x] + squadRadiusOffsetZ));
			    if(dx < squadRadiusOffset && dz < squadRadiusOffsetZ && ((dx + dz) < minDist))
			    {
		    		retVal = x;
			    	minDist = dx + dz;
		    	}
			}
			// Adds 100 to an enemy hit to keep it in the enemy half of the shared index space.
			return retVal == -1 ? -1 : retVal + 100;
		}
	}
	
	/// <summary>
	/// An alternative hit test. Unlike ClickedOnSquad, it writes the shared field p, has no
	/// cameraMinZ screen-row cutoff and scales its radius linearly as 2 × orthographicSize /
	/// aspectSize. It tests dx against distRadiusZ (the 0.75 share) and dz against distRadiusX.
	/// Among hits, it keeps the squad with the lowest z rather than the nearest one.
	/// </summary>
	public virtual int ClickedOnSquadOLD ()
	{
		int x;
		int retVal = -1;
		float closestRowDist = 100.0f;
		float dx, dz;
		float distFromCenter, distRadiusX, distRadiusZ;
		p = camera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, camera.nearClipPlane));

		for (x = 0; x < numFriendlySquads; x++)
		{
			if(deletedFriendlySquads[x] != 0)
				continue;
			distRadiusX = camera.orthographicSize * 2 / aspectSize[gameAspect];
			distRadiusZ = 0.75f * distRadiusX;
			distRadiusX = 1 * distRadiusX;
			distFromCenter = 100 + (friendlySquadSize[x] * 2.5f);
			distFromCenter /= 162.5f;
			distRadiusZ *= distFromCenter;
			distRadiusX *= distFromCenter;
			dx = Mathf.Abs(p.x - friendlySquadX[x]);
			dz = Mathf.Abs(p.z - (friendlySquadZ[x] + distRadiusX));
		    // closestRowDist ranks hits by squad z, so lower rows beat nearer squads; the enemy
		    // loop starts from 100 again because it runs only after no friendly hit.
		    if(dx < distRadiusZ && dz < distRadiusX && friendlySquadZ[x] < closestRowDist)
		    {
	    		retVal = x;
		    	closestRowDist = friendlySquadZ[x];
	    	}
		}

	    if(retVal != -1)
    		return retVal;
    	else
    	{
			for (x = 0; x < numEnemySquads; x++)
			{
				if(deletedEnemySquads[x] != 0 || enemySquadVisible[x] != 0)
					continue;
				distRadiusX = camera.orthographicSize * 2 / aspectSize[gameAspect];
				distRadiusZ = 0.75f * distRadiusX;
				distRadiusX = 1 * distRadiusX;
				distFromCenter = 100 + (enemySquadSize[x] * 2.5f);
				distFromCenter /= 162.5f;
				distRadiusZ *= distFromCenter;
				distRadiusX *= distFromCenter;
				dx = Mathf.Abs(p.x - enemySquadX[x]);
				dz = Mathf.Abs(p.z - (enemySquadZ[x] + distRadiusX));
			    if(dx < distRadiusZ && dz < distRadiusX && enemySquadZ[x] < closestRowDist)
			    {
			    		retVal = x;
				    	closestRowDist = enemySquadZ[x];
			    }
			}
	    	return retVal == -1 ? -1 : retVal + 100;
		}
	}
	
	/// <summary>
	/// Returns true whenever any live friendly squad's box contains the mouse point, using a
	/// narrower 0.45 × 0.7 box than ClickedOnSquad scaled by squad size; it also writes the shared
	/// field p.
	/// </summary>
	public virtual bool isMouseOnSquad ()
	{
		int x;
		int retVal = -1;
		float closestRowDist = 100.0f;
		float dx, dz;
		float squadSize, squadRadiusX, squadRadiusZ;
		p = camera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, camera.nearClipPlane));
		for (x = 0; x < numFriendlySquads; x++)
		{
			if(deletedFriendlySquads[x] != 0)
				continue;
			// Uses the same zoom scale as ClickedOnSquad (1.3 when orthographicSize equals
			// aspectSize), giving radii of 0.585 and 0.91 before the size factor.
			squadSize = camera.orthographicSize / aspectSize[gameAspect] * 0.6f + 0.7f;
			squadRadiusX = 0.45f * squadSize;
			squadRadiusZ = 0.7f * squadSize;
			squadSize = 100 + (friendlySquadSize[x] * 2.5f);
			squadSize /= 162.5f;
			squadRadiusX *= squadSize;
			squadRadiusZ *= squadSize;
			dx = Mathf.Abs(p.x - friendlySquadX[x]);
			dz = Mathf.Abs(p.z - (friendlySquadZ[x] + (squadRadiusZ * 0.7f)));
			if(dx < squadRadiusX && dz < squadRadiusZ && friendlySquadZ[x] < closestRowDist)
		    {
	    		retVal = x;
		    	closestRowDist = friendlySquadZ[x];
	    	}
		}
	    return (retVal == -1 ? false : true);
	}
	
	/// <summary>
	/// Uses the same box as isMouseOnSquad but without the squad-size factor, and returns on the
	/// first hit.
	/// </summary>
	public virtual bool isMouseOnFriendlySquad ()
	{
		int x;
		float dx, dz;
		float squadSize, squadRadiusX, squadRadiusZ;
		Vector3 p = camera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, camera.nearClipPlane));
		for (x = 0; x < numFriendlySquads; x++)
		{
			if(deletedFriendlySquads[x] != 0)
				continue;
			squadSize = camera.orthographicSize / aspectSize[gameAspect] * 0.6f + 0.7f;
			squadRadiusX = 0.45f * squadSize;
			squadRadiusZ = 0.7f * squadSize;
			dx = Mathf.Abs(p.x - friendlySquadX[x]);
			dz = Mathf.Abs(p.z - (friendlySquadZ[x] + (squadRadiusZ * 0.7f)));
			if(dx < squadRadiusX && dz < squadRadiusZ)
			    return true;
		}
	    return false;
	}

	/// <summary>
	/// Enemy hit test with a box of 0.3 and 0.4 times 2 × orthographicSize / aspectSize. It ignores
	/// squad size and does not skip squads by enemySquadVisible.
	/// </summary>
	public virtual bool isMouseOnEnemySquad ()
	{
		int x;
		float dx, dz;
		float squadSize, squadRadiusX, squadRadiusZ;
		Vector3 p = camera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, camera.nearClipPlane));
		for (x = 0; x < numEnemySquads; x++)
		{
			if(deletedEnemySquads[x] != 0)
				continue;
			squadSize = camera.orthographicSize * 2 / aspectSize[gameAspect];
			squadRadiusX = 0.3f * squadSize;
			squadRadiusZ = 0.4f * squadSize;
			dx = Mathf.Abs(p.x - enemySquadX[x]);
			dz = Mathf.Abs(p.z - (enemySquadZ[x] + squadRadiusZ));
			if(dx < squadRadiusX && dz < squadRadiusZ)
			    return true;
		}
	    return false;
	}
	
	/// <summary>
	/// Tests only flags that isFlagAttached reports as unattached (-1) and whose flagType is below
	/// 6, using the same box as the enemy test.
	/// </summary>
	public virtual bool isMouseOnFlag ()
	{
		int x;
		float dx, dz;
		float squadRadiusX, squadRadiusZ;
		Vector3 p = camera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, camera.nearClipPlane));
		for (x = 0; x < numFlags; x++)
		{
			if(isFlagAttached(x) == -1 && flagType[x] < 6)
			{
				squadRadiusZ = camera.orthographicSize * 2 / aspectSize[gameAspect];
				squadRadiusX = 0.3f * squadRadiusZ;
				squadRadiusZ = 0.4f * squadRadiusZ;
				dx = Mathf.Abs(p.x - flagX[x]);
				dz = Mathf.Abs(p.z - (flagZ[x] + squadRadiusZ));
				if(dx < squadRadiusX && dz < squadRadiusZ)
					return true;
			}
		}
	    return false;
	}
	
	/// <summary>
	/// Sends the selected friendly squad toward world point (dx, dz) and returns -1 when
	/// GetTileLocation rejects the point. Otherwise it returns FindPath's result when a full path
	/// search runs, or the GetPathTileLocation index when ShortPath handles the move itself.
	/// selectedSquad must be a friendly index here.
	/// </summary>
	public virtual int NewDestination (float dx, float dz)
	{
		int x;
		int retVal;
		float squadX;
		float squadZ;
		// isEnemy is cleared before any path query so the search runs for the friendly side.
		pathScript.isEnemy = 0;
		retVal = GetTileLocation(dx, dz);
		if(retVal != -1)
		{
			retVal = GetPathTileLocation(dx, dz); 
			squadX = friendlySquadX[selectedSquad];
			squadZ = friendlySquadZ[selectedSquad];
			squadX += 13;
			squadZ = -(squadZ - 8);
			// Maps world position to a path-grid index at three cells per world unit, with x
			// offset by 13 and z mirrored around 8, stored row-major by mapWidth. Example: (-13,
			// 8) maps to 0, and (-12, 7) maps to column 3, row 3, which is 3 + 3 × mapWidth.
			x = (int)(Mathf.Floor(squadX * 3) + (Mathf.Floor(squadZ * 3) * mapWidth));
			if(ShortPath(selectedSquad, dx, dz) == 0)
			{
				retVal = pathScript.FindPath(x, retVal);
				// addSquadPath is called only when FindPath returns 1.
				if(retVal == 1)
					addSquadPath(selectedSquad, dx, dz);
			}
			// A stopped squad is given speed 1 so the new route actually moves, and the speed
			// toggle is synced to that value.
			if(friendlySquadSpeed[selectedSquad] == 0)
				friendlySquadSpeed[selectedSquad] = 1;
			squadSpeedStoneButton.GetComponent<UIStateToggleBtn>().SetToggleState(friendlySquadSpeed[selectedSquad]);
			SetSquadMarchIcon(selectedSquad, 1);
		}
		return retVal;
	}
	
	/// <summary>
	/// Advances every moving squad along its current segment from Start to End, scaled by ts. On
	/// reaching End it loads the next tile, a final leg or a stop. Friendly squads listed in
	/// friendlyFightList do not move; enemies have no such check here. A path position of -1 means
	/// the squad has no path.
	/// </summary>
	public virtual void MoveSquads (float ts)
	{
		int x;
		int startPos;
		float res;
		float timeScale;
		float dx;
		float dz;
		int xx;
		for (x = 0; x < numFriendlySquads; x++) // Friendly squad movement and path-finding
		{
			if(deletedFriendlySquads[x] != 0 || friendlyFightList[x] != -1)
				continue;
			// Each squad owns a block of 252 entries in the flat path array, so squad 2's tiles
			// start at 504.
			startPos = x * 252;
			if(friendlySquadPathPosition[x] > -1)
			{
				res = 1;
				// A condition of 10 or less halves the speed.
				if(!(friendlySquadCondition[x] > 10))
					res = 0.5f;
				// Mathf.Lerp clamps its t to 0..1, so each call moves at most one whole segment.
				// Example: a 0.33-unit segment with timeScale 0.1 advances 0.033 per call. A
				// speed, angle or ground factor of 0 stops movement.
				timeScale = squadMoveTimer * friendlySquadAngle[x] * friendlySquadGround[x] * ts * friendlySquadSpeed[x] * res;
				dx = friendlySquadX[x];
				dz = friendlySquadZ[x];
				dx += Mathf.Lerp(0, (friendlySquadEndX[x] - friendlySquadStartX[x]), timeScale);
				// Clamping between the segment endpoints lets an overshoot land exactly on End,
				// which the Approximately test below relies on.
				if(friendlySquadEndX[x] > friendlySquadStartX[x])
					dx = Mathf.Clamp(dx, friendlySquadStartX[x], friendlySquadEndX[x]);
				else
					dx = Mathf.Clamp(dx, friendlySquadEndX[x], friendlySquadStartX[x]);
				dz += Mathf.Lerp(0, (friendlySquadEndZ[x] - friendlySquadStartZ[x]), timeScale);
				if(friendlySquadEndZ[x] > friendlySquadStartZ[x])
					dz = Mathf.Clamp(dz, friendlySquadStartZ[x], friendlySquadEndZ[x]);
				else
					dz = Mathf.Clamp(dz, friendlySquadEndZ[x], friendlySquadStartZ[x]);
				friendlySquadX[x] = dx;
				friendlySquadZ[x] = dz;
				// Height rises as z falls: 0.03 at z = 8 and 1.03 at z = -8.
				friendlyObject[x].transform.position = new Vector3(dx, 0.03f + ((8 - dz) / 16), dz);
				// Once the squad is more than 0.3 from the segment start on either axis, ground
				// speed is sampled again and the flag is cleared, so this happens once per flag
				// set.
				if(friendlySquadMovementFlag[x] == 1)
					if((Mathf.Abs(dx - friendlySquadStartX[x]) > 0.3f || Mathf.Abs(dz - friendlySquadStartZ[x]) > 0.3f) == true)
					{
						friendlySquadGround[x] = GetTerrainSpeedUnderSquad(x);
						friendlySquadMovementFlag[x] = 0;
					} 
				if(Mathf.Approximately(dx, friendlySquadEndX[x]) == true && Mathf.Approximately(dz, friendlySquadEndZ[x]) == true)
				{
					friendlySquadPathPosition[x]++;
					// Past the last path entry the squad stops. Its texture offset returns to
					// friendU[0]/friendV[0], the path and speed are cleared, and the speed button
					// is synced only if this squad is selected.
					if(friendlySquadPathPosition[x] > friendlySquadPathSize[x])
					{
						friendlyObject[x].renderer.material.SetTextureOffset("_MainTex", new Vector2(friendU[0], friendV[0]));
						friendlySquadPathPosition[x] = -1;
						friendlySquadPathSize[x] = 0;
						friendlySquadSpeed[x] = 0;
						if(x == selectedSquad)
							squadSpeedStoneButton.GetComponent<UIStateToggleBtn>().SetToggleState(friendlySquadSpeed[selectedSquad]);
					}
					else if(friendlySquadPathPosition[x] == friendlySquadPathSize[x])
					{
						friendlySquadStartX[x] = friendlySquadEndX[x];
						friendlySquadStartZ[x] = friendlySquadEndZ[x];
						// At exactly the path size, the last leg runs to the stored final point
						// instead of a tile.
						friendlySquadEndX[x] = friendlySquadFinalX[x];
						friendlySquadEndZ[x] = friendlySquadFinalZ[x];
						friendlySquadGround[x] = GetTerrainSpeedUnderSquad(x);
					}
					else
					{
						friendlySquadStartX[x] = friendlySquadEndX[x];
						friendlySquadStartZ[x] = friendlySquadEndZ[x];
						res = friendlySquadPaths[startPos + friendlySquadPathPosition[x]];
						// Converts a tile index back to world space: column = res % mapWidth, row
						// = floor(res / mapWidth), x = column / 3 - 12.85 and z = 7.86 - row / 3.
						// Tile 0 maps to (-12.85, 7.86).
						friendlySquadEndX[x] = (res % mapWidth) / 3 - 12.85f;
						friendlySquadEndZ[x] = 7.86f - Mathf.Floor(res / mapWidth) / 3;
						AdjustSquadAngleSpeed(x);
						friendlySquadGround[x] = GetTerrainSpeedUnderSquad(x);
						SetSquadMarchIcon(x, 0);
						friendlySquadPathProgress[x]++;
					}
				}
			}
		}
		for (x = 0; x < numEnemySquads; x++) // Enemy squad movement and path-finding
		{
			if(deletedEnemySquads[x] != 0)
				continue;
			startPos = x * 252;
			if(enemySquadPathPosition[x] > -1)
			{
				res = 1;
				if(!(enemySquadCondition[x] > 10))
					res = 0.5f;
				timeScale = squadMoveTimer * enemySquadAngle[x] * enemySquadGround[x] * ts * enemySquadSpeed[x] * res;
				dx = enemySquadX[x];
				dz = enemySquadZ[x];
				dx += Mathf.Lerp(0, (enemySquadEndX[x] - enemySquadStartX[x]), timeScale);
				if(enemySquadEndX[x] > enemySquadStartX[x])
					dx = Mathf.Clamp(dx, enemySquadStartX[x], enemySquadEndX[x]);
				else
					dx = Mathf.Clamp(dx, enemySquadEndX[x], enemySquadStartX[x]);
				dz += Mathf.Lerp(0, (enemySquadEndZ[x] - enemySquadStartZ[x]), timeScale);
				if(enemySquadEndZ[x] > enemySquadStartZ[x])
					dz = Mathf.Clamp(dz, enemySquadStartZ[x], enemySquadEndZ[x]);
				else
					dz = Mathf.Clamp(dz, enemySquadEndZ[x], enemySquadStartZ[x]);
				enemySquadX[x] = dx;
				enemySquadZ[x] = dz;
				// Enemy height also adds enemySquadVisible, so a nonzero value raises the model.
				enemyObject[x].transform.position = new Vector3(dx, 0.03f + ((8 - dz) / 16) + enemySquadVisible[x], dz);
				if(Mathf.Approximately(dx, enemySquadEndX[x]) == true && Mathf.Approximately(dz, enemySquadEndZ[x]) == true)
				{
					enemySquadPathPosition[x]++;
					// Enemies also stop at the path size without the final leg when enemyFinalGoal
					// is 0.
					if(enemySquadPathPosition[x] > enemySquadPathSize[x] || (enemySquadPathPosition[x] == enemySquadPathSize[x] && enemyFinalGoal[x] == 0))
					{
						enemyObject[x].renderer.material.SetTextureOffset("_MainTex", new Vector2(enemyU[0], enemyV[0]));
						enemySquadPathPosition[x] = -1;
						enemySquadPathSize[x] = 0;
						enemySquadSpeed[x] = 0;
						// After stopping, hiding is refreshed and the AI re-plans with
						// UpdateSquadGoals.
						if(aiScript.oldGoalType[x] == 3) // Checking if AI sending squad to attack flag
						{
							xx = IsSquadAtFlag(x + 100, 0); // Flag squad is at
							if(xx != -1 && xx == aiScript.oldGoal[x]) // Is squad at right Flag?
								aiScript.oldGoalType[x] = 0; // Setting squad to idle mode
						}
						HideSquad(x);
						aiScript.UpdateSquadGoals(x);
					}
					else if(enemySquadPathPosition[x] == enemySquadPathSize[x])
					{
						enemySquadStartX[x] = enemySquadEndX[x];
						enemySquadStartZ[x] = enemySquadEndZ[x];
						enemySquadEndX[x] = enemySquadFinalX[x];
						enemySquadEndZ[x] = enemySquadFinalZ[x];
					}
					else
					{
						enemySquadStartX[x] = enemySquadEndX[x];
						enemySquadStartZ[x] = enemySquadEndZ[x];
						res = enemySquadPaths[startPos + enemySquadPathPosition[x]];
						enemySquadEndX[x] = (res % mapWidth) / 3 - 12.85f;
						enemySquadEndZ[x] = 7.86f - Mathf.Floor(res / mapWidth) / 3;
						AdjustSquadAngleSpeed(x + 100);
						enemySquadGround[x] = GetTerrainSpeedUnderSquad(x + 100);
						SetSquadMarchIcon(x + 100, 0);
						enemySquadPathProgress[x]++;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs once per 0.5 seconds of accumulated scaled time. Each pass rebuilds four 40-slot lists,
	/// where -1 marks an empty slot, attaches mobile flags to squads standing on them and sets
	/// endgame to 1 (friendly) or 2 (enemy). A return after setting endgame skips the timer
	/// decrement, so the next call runs a full pass again.
	/// </summary>
	public virtual void UpdateFlagCheck (float ts)
	{
		int x;
		int xx;
		int y;
		float flagOffsetX;
		float flagOffsetZ;
		GameObject aFlag;
		flagCheckTimer += Time.deltaTime * ts;
		if(flagCheckTimer > 0.5f)
		{
			for (x = 0; x < 40; x++)
			{
				friendlyFlagsCount[x] = -1;
				enemyFlagsCount[x] = -1;
				friendlyGoalsCount[x] = -1;
				enemyGoalsCount[x] = -1;
			}
			for (x = 0; x < numFriendlySquads; x++) // Check friendly squads
			{
				if(deletedFriendlySquads[x] != 0)
					continue;
				// A carried flag of the goal type counts when the rule has no destination type,
				// whatever the endgame type.
				if(friendlySquadFlagAttach[x] != -1 && playerEndgameTo == -1 && flagType[friendlySquadFlagAttach[x]] == playerEndgameGoal)
					AddToFriendlyFlagsCount(friendlySquadFlagAttach[x], 0);
				y = IsSquadAtFlag(x, 0); // Flag squad is at
				if(y != -1)
				{
					// Type 1 counts flags; any other type ends the game at once when a squad
					// stands on a goal-type flag, or reaches the destination type while carrying a
					// goal-type flag.
					if(playerEndgameType == 1)
					{
						if(friendlySquadFlagAttach[x] != -1 && playerEndgameTo == flagType[y] && flagType[friendlySquadFlagAttach[x]] == playerEndgameGoal)
						{
							AddToFriendlyFlagsCount(friendlySquadFlagAttach[x], 0);
							AddToFriendlyGoalsCount(y, 0);
						}
						if(playerEndgameTo == -1 && flagType[y]== playerEndgameGoal)
							AddToFriendlyFlagsCount(y, 0);
						else if(playerEndgameTo == flagType[y] && playerEndgameGoal == -1)
							AddToFriendlyFlagsCount(y, 1);
					}
					else 
					{
						if(playerEndgameGoal == flagType[y] && playerEndgameTo == -1)
						{
							endgame = 1;
							return; // Endgame triggered - no need to continue checking flags
						}
						if(playerEndgameTo == flagType[y] && friendlySquadFlagAttach[x] != -1 && flagType[friendlySquadFlagAttach[x]] == playerEndgameGoal)
						{
							endgame = 1;
							return; // Endgame triggered - no need to continue checking flags
						}
					}
					// A squad carries at most one flag; the flag object is found by the name "m"
					// plus its index and is re-parented under the squad with per-type offsets for
					// types 4 and 5.
					if(flagMobile[y] != 0 && friendlySquadFlagAttach[x] == -1) // Will a flag stick to a squad
					{
						aFlag = GameObject.Find("m"+y);
						aFlag.transform.parent = friendlyObject[x].transform;
						flagOffsetX = -0.02f;
						flagOffsetZ = 1;
						if(flagType[y] == 4)
						{
							flagOffsetX += 0.36f;
							flagOffsetZ += 0.25f;
						}
						if(flagType[y] == 5)
						{
							flagOffsetX += 0.16f;
							flagOffsetZ -= 0.12f;
						}
						aFlag.transform.localPosition = new Vector3(flagOffsetX, 1.535f, flagOffsetZ);
						aFlag.transform.localScale = new Vector3(0.7f, 1, 0.7f);
						friendlySquadFlagAttach[x] = y;
					}
				}
			}
			for (x = 0; x < numEnemySquads; x++) // Check enemy squads
			{
				if(deletedEnemySquads[x] != 0)
					continue;
				if(enemySquadFlagAttach[x] != -1 && enemyEndgameTo == -1 && flagType[enemySquadFlagAttach[x]] == enemyEndgameGoal)
					AddToEnemyFlagsCount(enemySquadFlagAttach[x], 0);
				y = IsSquadAtFlag(x + 100, 0); // Flag squad is at
				if(y != -1)
				{
					if(enemyEndgameType == 1)
					{
						if(enemySquadFlagAttach[x] != -1 && enemyEndgameTo == flagType[y] && flagType[enemySquadFlagAttach[x]] == enemyEndgameGoal)
						{
							AddToEnemyFlagsCount(enemySquadFlagAttach[x], 0);
							AddToEnemyGoalsCount(y, 0);
						}
						if(enemyEndgameTo == -1 && flagType[y] == enemyEndgameGoal)
							AddToEnemyFlagsCount(y, 0);
						else if(enemyEndgameTo == flagType[y] && enemyEndgameGoal == -1)
							AddToEnemyFlagsCount(y, 1);
					}
					else
					{
						if(enemyEndgameGoal == flagType[y] && enemyEndgameTo == -1)
						{
							endgame = 2;
							return; // Endgame triggered - no need to continue checking flags
						}
						if(enemyEndgameTo == flagType[y] && enemySquadFlagAttach[x] != -1 && flagType[enemySquadFlagAttach[x]] == enemyEndgameGoal)
						{
							endgame = 2;
							return; // Endgame triggered - no need to continue checking flags
						}
					}
					if(flagMobile[y] != 0 && enemySquadFlagAttach[x] == -1) // Will a flag stick to a squad
					{
						aFlag = GameObject.Find("m"+y);
						aFlag.transform.parent = enemyObject[x].transform;
						flagOffsetX = -0.02f;
						flagOffsetZ = 1;
						if(flagType[y] == 4)
						{
							flagOffsetX += 0.36f;
							flagOffsetZ += 0.25f;
						}
						if(flagType[y] == 5)
						{
							flagOffsetX += 0.16f;
							flagOffsetZ -= 0.12f;
						}
						aFlag.transform.localPosition = new Vector3(flagOffsetX, 1.535f, flagOffsetZ);
						aFlag.transform.localScale = new Vector3(0.7f, 1, 0.7f);
						enemySquadFlagAttach[x] = y;
					}
				}
			}
			if(playerEndgameType == 1) // Flag count endgame
			{
				// xx ends at the first empty slot, or at 40 when the list is full, which gives the
				// number of recorded entries.
				for (xx = 0; xx < 40; xx++) // need to count unique flags
				{
					if(friendlyFlagsCount[xx] == -1)
						break;
				}
				if(playerEndgameTo != -1 && playerEndgameGoal != -1) // Going from-to
				{
					// Example: if flagCount for the goal type is 3 and three distinct goal flags
					// were recorded, xx is 3 and the destination list is checked next.
					if(xx == flagCount[playerEndgameGoal]) // Check correct flags
					{
						for (xx = 0; xx < 40; xx++) // need to count unique flags
						{
							if(friendlyGoalsCount[xx] == -1)
								break;
						}
						if(xx == flagCount[playerEndgameTo]) // Check correct flags
						{
							endgame = 1;
							return; // Endgame triggered - no need to continue checking flags
						}
					}
				}
				else if(playerEndgameGoal != -1 || playerEndgameTo != -1) // Or only going to
				{
					// Only one of goal and destination is set here, and its flagCount is used as
					// the target.
					if(xx == flagCount[playerEndgameGoal != -1 ? playerEndgameGoal : playerEndgameTo]) // Check correct flags
					{
						endgame = 1;
						return; // Endgame triggered - no need to continue checking flags
					}
				}
			}
			if(enemyEndgameType == 1) // Flag count endgame
			{
				for (xx = 0; xx < 40; xx++) // need to count unique flags
				{
					if(enemyFlagsCount[xx] == -1)
						break;
				}
				if(enemyEndgameTo != -1 && enemyEndgameGoal != -1) // Going from-to
				{
					if(xx == flagCount[enemyEndgameGoal]) // Check correct flags
					{
						for (xx = 0; xx < 40; xx++) // need to count unique flags
						{
							if(enemyGoalsCount[xx] == -1)
								break;
						}
						if(xx == flagCount[enemyEndgameTo]) // Check correct flags
						{
							endgame = 2;
							return; // Endgame triggered - no need to continue checking flags
						}
					}
				}
				else if(enemyEndgameGoal != -1 || enemyEndgameTo != -1) // Or only going to
				{
					if(xx == flagCount[enemyEndgameGoal != -1 ? enemyEndgameGoal : enemyEndgameTo]) // Check correct flags
					{
						endgame = 2;
						return; // Endgame triggered - no need to continue checking flags
					}
				}
			}
			// Goal value 12 selects a headcount rule: the side wins when the men at the
			// destination flag reach playerMinimum, and the enemy side uses the same
			// playerMinimum.
			if(playerEndgameGoal == 12 && playerEndgameTo != -1)
			{
				if(numFriendlyMenAtFlag(playerEndgameTo) >= playerMinimum)
					endgame = 1;
			}
			if(enemyEndgameGoal == 12 && enemyEndgameTo != -1)
			{
				if(numEnemyMenAtFlag(enemyEndgameTo) >= playerMinimum)
					endgame = 2;
			}
			// Subtracting 0.5 instead of zeroing keeps the leftover time, so a long frame can make
			// the next call run a pass too.
			flagCheckTimer -= 0.5f;
		}
	}
	
	/// <summary>
	/// Appends f to the first empty slot unless f is already listed and allowRepeat is 0. When all
	/// 40 slots are full, f is dropped. Example: adding 5 to [2, 5, -1, …] with allowRepeat 0
	/// leaves the list unchanged, while adding 7 gives [2, 5, 7, …]. The local p hides the class
	/// field p.
	/// </summary>
	public virtual void AddToFriendlyFlagsCount (int f, int allowRepeat)
	{
		int p;
		for (p = 0; p < 40; p++)
		{
			if(friendlyFlagsCount[p] == -1)
			{
				friendlyFlagsCount[p] = f;
				break;
			}
			if(friendlyFlagsCount[p] == f && allowRepeat == 0)
				return;
		}
	}
	
	/// <summary>
	/// Same first-empty-slot append as AddToFriendlyFlagsCount, applied to enemyFlagsCount.
	/// </summary>
	public virtual void AddToEnemyFlagsCount (int f, int allowRepeat)
	{
		int p;
		for (p = 0; p < 40; p++)
		{
			if(enemyFlagsCount[p] == -1)
			{
				enemyFlagsCount[p] = f;
				break;
			}
			if(enemyFlagsCount[p] == f && allowRepeat == 0)
				return;
		}
	}
	
	/// <summary>
	/// Same append rule, applied to friendlyGoalsCount for destination flags.
	/// </summary>
	public virtual void AddToFriendlyGoalsCount (int f, int allowRepeat)
	{
		int p;
		for (p = 0; p < 40; p++)
		{
			if(friendlyGoalsCount[p] == -1)
			{
				friendlyGoalsCount[p] = f;
				break;
			}
			if(friendlyGoalsCount[p] == f && allowRepeat == 0)
				return;
		}
	}
	
	/// <summary>
	/// Same append rule, applied to enemyGoalsCount.
	/// </summary>
	public virtual void AddToEnemyGoalsCount (int f, int allowRepeat)
	{
		int p;
		for (p = 0; p < 40; p++)
		{
			if(enemyGoalsCount[p] == -1)
			{
				enemyGoalsCount[p] = f;
				break;
			}
			if(enemyGoalsCount[p] == f && allowRepeat == 0)
				return;
		}
	}
	
	/// <summary>
	/// Calls HideSquad for every live enemy once per second of scaled time. Subtracting 1 keeps the
	/// remainder, so a 2.5-second step runs one pass now and leaves 1.5, which triggers another
	/// pass on the next call.
	/// </summary>
	public virtual void UpdateHideSquads (float ts)
	{
		int p;
		HideSquadUpdateTimer += Time.deltaTime * ts;
		if(HideSquadUpdateTimer > 1)
		{
			for (p = 0; p < numEnemySquads; p++)
			{
				if(deletedEnemySquads[p] != 0)
					continue;
				HideSquad(p);
			}
			HideSquadUpdateTimer -= 1;
		}
	}
	
}

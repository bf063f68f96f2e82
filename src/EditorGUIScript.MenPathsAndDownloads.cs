/*
 * Handles squad removal, squad movement setup, path markers and a first-run download of campaign
 * files. One integer names a squad: values below 100 index the friendly arrays, and values from
 * 100 up index the enemy arrays after 100 is subtracted. addSquadPath and ShortPath load start,
 * end and final points, which AdjustSquadAngleSpeed and SetSquadMarchIcon then read. The
 * Show*Paths methods spawn markers named "p0", "p1" and so on, which deletePathSquares later finds
 * by name. checkForCampaigns starts a state machine in buttonDown that each call to
 * downloadCampaigns moves one step forward.
 */
using UnityEngine;

using System.IO;

using System;

public partial class EditorGUIScript : MonoBehaviour
{
/// <summary>
/// Takes an encoded squad index. It first repairs selection and join state, then moves or drops any
/// carried flag, then updates group and battle state, destroys the object and zeroes the slot's
/// arrays. Last, it sets endgame if that side has no live squad left. One branch returns early when
/// a flag matches the opposing endgame goal; in that case the squad object and its arrays are left
/// untouched.
/// </summary>
public virtual void  DeleteSquad ( int  n  )  {
		GameObject flagObject = null; //flag to be undertaken
		int nextFriendlySquad;
		int attachedFlag;
		int nZ;

		float flagOffsetX;
		float flagOffsetZ;

		// if deleting the displayed squad, bring up other squad in same square if possible
		if (n==selectedSquad)
		{
			// The join highlight is reset before the selection moves, so no unselected squad keeps
			// the white-override state set aside for joining.
			if (joinSquad!=-1)
			{
			friendlyObject[joinSquad].transform.GetComponent<Renderer>().material.color = Color.white;
			joinSquad=-1;

			}
			// GetOtherSquadInBattle returns an already encoded index, so SelectSquad can take it
			// directly. The value -1 means n was alone in its battle or was not fighting.
			nextFriendlySquad=GetOtherSquadInBattle(n); //find another hopefully

			if (nextFriendlySquad!=-1  )
				SelectSquad(nextFriendlySquad);
			else
			{
				// With no replacement, both selectedSquad and realSelectedSquad are cleared, and
				// the size text, number and condition bar are pushed back to z -19.
				selectedSquad=-1;
				HideRightButtons();
				realSelectedSquad=-1;
				HideFightPanel();

				// hide squad size bar
									Vector3 sizeTextPos = squadSizeText.transform.localPosition;
									sizeTextPos.z = -19;
									squadSizeText.transform.localPosition = sizeTextPos;

									Vector3 sizeNumberPos = squadSizeNumber.transform.localPosition;
									sizeNumberPos.z = -19;
									squadSizeNumber.transform.localPosition = sizeNumberPos;

									Vector3 conditionBarPos = squadConditionBar.transform.localPosition;
									conditionBarPos.z = -19;
									squadConditionBar.transform.localPosition = conditionBarPos;
			}
		}

		//remove from join list
		if (n==joinSquad)
		{
			// Reached when n was marked for joining without being the selected squad. If the block
			// above already ran, joinSquad is -1 here and this check does nothing.
			friendlyObject[joinSquad].transform.GetComponent<Renderer>().material.color = Color.white;
			joinSquad=-1;
		}

		//drop attached flag
		if (n<100)
		{
			// friendlySquadFlagAttach holds a flag number, or -1 for none. The flag's scene object
			// is looked up by the name "m" plus that number.
			if (friendlySquadFlagAttach[n]!=-1)
			{
				attachedFlag=friendlySquadFlagAttach[n];
					flagObject=GameObject.Find("m" + attachedFlag);

				//if on battle, check for attack by opponents
				if (friendlyFightList[n]!=-1)
				{
					// The search in flag mode runs first. If it finds nobody, a normal search
					// follows. An opponent found only by the normal search, together with a flag
					// that is the enemy's endgame goal while enemyEndgameTo is -1, sets endgame 2
					// and returns. Otherwise the flag is dropped where the squad stands.
					nextFriendlySquad = ClosestEnemySquadInBattle(n,1); //1 is flag mode
					if (nextFriendlySquad==-1)
					{
						nextFriendlySquad = ClosestEnemySquadInBattle(n,0);
						if (nextFriendlySquad!=-1)
							if (enemyEndgameGoal == flagType[attachedFlag] && enemyEndgameTo == -1)
							{
								endgame = 2;
								return;
							}
						DropFlag(flagObject,attachedFlag,n,0);
					}
					else
					{
						//attach the flag to new squad
						if (enemyEndgameGoal == flagType[attachedFlag] && enemyEndgameTo == -1)
						{
							endgame = 2;
							return;
						}
						// Parenting the flag to the captor makes it move with that squad. The
						// local offset starts at (-0.02, 1.535, 1). Flag type 4 gives (0.34,
						// 1.535, 1.25) and type 5 gives (0.14, 1.535, 0.88). Scale shrinks to 0.7
						// on x and z.
						flagObject.transform.parent=enemyObject[nextFriendlySquad].transform;
						flagOffsetX=-0.02f;
						flagOffsetZ=1;
						if (flagType[attachedFlag]==4)
						{
							flagOffsetX=flagOffsetX + 0.36f;
							flagOffsetZ=flagOffsetZ + 0.25f;
						}
						if (flagType[attachedFlag]==5)
						{
							flagOffsetX=flagOffsetX + 0.16f;
							flagOffsetZ=flagOffsetZ- 0.12f;
						}
						flagObject.transform.localPosition=new Vector3(flagOffsetX,1.535f,flagOffsetZ);
						flagObject.transform.localScale=new Vector3(0.7f,1,0.7f);
						enemySquadFlagAttach[nextFriendlySquad]=friendlySquadFlagAttach[n];
					}
				}
				else
					DropFlag(flagObject,attachedFlag,n,0);
			}

			//check for group leading
			CheckLastGroupFollower(n);
			// CheckLastGroupFollower runs while n still has its group value. A value of 100 calls
			// MakeOtherGroupLeader. Only then is the value set to -1, which takes n out of every
			// group.
			if (friendlySquadGroup[n]==100)
				MakeOtherGroupLeader(n);

			friendlySquadGroup[n]=-1;

			friendlyObject[n].transform.GetComponent<Renderer>().material.color = Color.white;

			//If just leaving battle, stop fanfare
			if (friendlyFightList[n]!=-1)
				if (numFriendlyInBattle(friendlyFightList[n])==1)
			{
				// n is still listed in this battle when the count is taken, so a count of 1 means
				// n was the last friendly squad there. The sound plays only while endgame is still
				// -1.
				StopBattle(friendlyFightList[n]);

				if (endgame==-1)
					soundEffects.PlayOneShot(MusicList[4]);
			}

			//delete squad
			Destroy(friendlyObject[n]);
			// The slot is never reused. Its deleted flag makes every loop in this file skip it,
			// and the zeroed speed, size and path fields leave it idle.
			deletedFriendlySquads[n]=1;
			friendlyFightList[n]=-1;
			friendlySquadPathPosition[n]=-1;
			friendlySquadPathSize[n]=0;
			friendlySquadSize[n]=0;
			friendlySquadSpeed[n]=0;
			friendlyDeleteManTimer[n]=0;
			friendlySquadFlagAttach[n]=-1;

			//See if any left, if not go to endgame lose
			nextFriendlySquad=-1;
			// nextFriendlySquad is reused here only as a found flag. For example, with three
			// squads where slots 0 and 2 are already deleted and slot 1 is being deleted now, none
			// is found and endgame becomes 2.
			for (nZ=0;nZ<numFriendlySquads;nZ++)
			{
				if (deletedFriendlySquads[nZ]!=0)
					continue;
				nextFriendlySquad=1; //found one
				break;
			}

			if (nextFriendlySquad==-1)
				endgame = 2;
			}
		else
		{
			//If enemy squad
			n-=100;

			//drop attached flag
			if (enemySquadFlagAttach[n]!=-1)
			{
				// Mirrors the friendly branch with the sides swapped: a matching player endgame
				// goal sets endgame 1 and returns early.
				attachedFlag=enemySquadFlagAttach[n];

					flagObject=GameObject.Find("m" + attachedFlag);

				//if on battle, check for attack by opponents
				if (enemyFightList[n]!=-1)
				{
					// ClosestFriendlySquadInBattle gets the rebased enemy index, and it returns a
					// friendly index used directly on friendlyObject.
					nextFriendlySquad = ClosestFriendlySquadInBattle(n,1); //1 is flag mode
					if (nextFriendlySquad==-1)
					{
						nextFriendlySquad = ClosestFriendlySquadInBattle(n,0);
						if (nextFriendlySquad!=-1)
							if (playerEndgameGoal == flagType[attachedFlag]  && playerEndgameTo == -1 )
							{
							endgame = 1;
							return;
							}
						DropFlag(flagObject,attachedFlag,n,1);
					}
					else
					{
						//attach the flag to new squad
						if (playerEndgameGoal == flagType[attachedFlag]  && playerEndgameTo == -1 )
						{
							endgame = 1;
							return;
						}
						// Same offsets and scale as the friendly branch, but the flag is parented
						// to the capturing friendly squad.
						flagObject.transform.parent=friendlyObject[nextFriendlySquad].transform;
						flagOffsetX=-0.02f;
						flagOffsetZ=1;
						if (flagType[attachedFlag]==4)
						{
							flagOffsetX=flagOffsetX + 0.36f;
							flagOffsetZ=flagOffsetZ + 0.25f;
						}
						if (flagType[attachedFlag]==5)
						{
							flagOffsetX=flagOffsetX + 0.16f;
							flagOffsetZ=flagOffsetZ- 0.12f;
						}
						flagObject.transform.localPosition=new Vector3(flagOffsetX,1.535f,flagOffsetZ);
						flagObject.transform.localScale=new Vector3(0.7f,1,0.7f);
						friendlySquadFlagAttach[nextFriendlySquad]=enemySquadFlagAttach[n];
					}
				}
				else
					DropFlag(flagObject,attachedFlag,n,1);
			}

			// Enemy squads have no group handling here. The battle-end sound uses MusicList[3]
			// where the friendly branch uses MusicList[4].
			enemyObject[n].transform.GetComponent<Renderer>().material.color = Color.white;

			//If just leaving battle, stop fanfare
			if (enemyFightList[n]!=-1)
				if (numEnemyInBattle(enemyFightList[n])==1)
			{
				StopBattle(enemyFightList[n]);

				if (endgame==-1)
					soundEffects.PlayOneShot(MusicList[3]);
			}

			//delete squad
			Destroy(enemyObject[n]);
			deletedEnemySquads[n]=1;
			enemySquadPathPosition[n]=-1;
			enemySquadPathSize[n]=0;
			enemySquadSize[n]=0;
			enemySquadSpeed[n]=0;
			enemyFightList[n]=-1;
			enemyDeleteManTimer[n]=0;
			enemySquadFlagAttach[n]=-1;
			// The aiScript entries for this slot are reset to goal -1 and goalType 0.
			aiScript.goal[n]=-1;
			aiScript.goalType[n]=0;


			//See if any left, if not go to endgame win
			nextFriendlySquad=-1;
			// If no enemy slot is left undeleted, endgame becomes 1.
			for (nZ=0;nZ<numEnemySquads;nZ++)
			{
				if (deletedEnemySquads[nZ]!=0)
					continue;
				nextFriendlySquad=1; //found one
				break;
			}

			if (nextFriendlySquad==-1)
				endgame = 1;
			}
		}
/// <summary>
/// Returns the first other live squad, by index, with the same non -1 fight id, re-encoded for
/// enemies. For example, s = 103 with enemy 1 in the same battle returns 101. Returns -1 when none
/// is found.
/// </summary>
public virtual int  GetOtherSquadInBattle ( int  s  )  {
		int i;
		//For the numFriendlySquads, find another squad similarly on battle
		if (s<100)
		{
			for (i=0;i<numFriendlySquads;i++)
			if (i!=s)
			if (deletedFriendlySquads[i]==0)
			if (friendlyFightList[i]!=-1)
			if (friendlyFightList[i]==friendlyFightList[s])
				return i;
		}else{
			s-=100;
			for (i=0;i<numEnemySquads;i++)
			if (i!=s)
			if (deletedEnemySquads[i]==0)
			if (enemyFightList[i]!=-1)
			if (enemyFightList[i]==enemyFightList[s])
				return i+100;
		}

		return -1; // none found
		}
/// <summary>
/// s is the flag object, f the flag number, n an already rebased squad index and t the side.
/// Unparenting and restoring scale 1 undo what a carrying squad set.
/// </summary>
public virtual void  DropFlag ( GameObject  s  ,  int  f  ,  int  n  ,  int  t  )  {  //t = 0 is friendly, 1 is enemy
		float newX;
		float newZ;

		s.transform.parent=null;//as in no parent
		s.transform.localScale=new Vector3(1,1,1);

		// default drop on squad
		newX=0.27f;
		// The offset from the squad's position is (0.27, 1.08). Type 4 makes it (0.63, 1.33) and
		// type 5 makes it (0.43, 0.96). Height is fixed at 1.5.
		newZ=1.08f;
		if (flagType[f]==4)
		{
			newX=newX + 0.36f;
			newZ=newZ + 0.25f;
		}
		if (flagType[f]==5)
		{
			newX=newX + 0.16f;
			newZ=newZ- 0.12f;
		}
		
		if (t==0) 
			{
			// Friendly squad n drops flag
			s.transform.position=new Vector3(friendlySquadX[n] + newX,1.5f,friendlySquadZ[n] + newZ);
			// flagX and flagZ store the squad's position without the visual offset. flagMobile is
			// set to 1 on both sides.
			flagX[f]=friendlySquadX[n];
			flagZ[f]=friendlySquadZ[n];
			}
		else
			{
			// Enemy squad n drops flag
			s.transform.position=new Vector3(enemySquadX[n] + newX,1.5f,enemySquadZ[n] + newZ);
			flagX[f]=enemySquadX[n];
			flagZ[f]=enemySquadZ[n];	
			}

		flagMobile[f]=1;
		}
/// <summary>
/// Takes an encoded index. It tints the squad light green and starts a 0.4 second timer that
/// UpdateDeleteMan counts down, then grows the squad by one man and raises the side's man counter.
/// Reaching the minimum under goal 12 sets endgame.
/// </summary>
public virtual void  AddManToSquad ( int  n  )  {
		float squadScale;

		if (n<100)
		{
			friendlyObject[n].transform.GetComponent<Renderer>().material.color = new Color(0.5f,1,0.5f);
			friendlyDeleteManTimer[n]=0.4f;
			friendlySquadSize[n]=friendlySquadSize[n] + 1;

			numFriendlyMen++; //Global counter for endgame
			
			//Test for minimum power endgame
			if (playerEndgameGoal==12 && playerEndgameTo==-1 && numFriendlyMen >=playerMinimum)
				endgame = 1;

			// scale based on squad size
			squadScale=(100 + friendlySquadSize[n] * 2.5f)/100;
			// Width grows 2.5 percent per man: size 20 gives (100 + 50) / 100 = 1.5 on x and z,
			// while y stays 1.
			friendlyObject[n].transform.localScale=new Vector3(squadScale,1,squadScale);

			// show new size
			if (n==selectedSquad)
				sizeText.Text = friendlySquadSize[n].ToString();
		}
		else
		{
			// After rebasing, the selection check adds 100 back, because selectedSquad stores the
			// encoded value.
			n-=100;

			enemyObject[n].transform.GetComponent<Renderer>().material.color = new Color(0.5f,1,0.5f);
			enemyDeleteManTimer[n]=0.4f;
			enemySquadSize[n]=enemySquadSize[n] + 1;
			
			numEnemyMen++; //Global counter for endgame
			
			//Test for minimum power endgame
			if (enemyEndgameGoal==12 && enemyEndgameTo==-1 && numEnemyMen >=playerMinimum)
				endgame = 2;

			// scale based on squad size
			squadScale=(100 + enemySquadSize[n] * 2.5f)/100;
			enemyObject[n].transform.localScale=new Vector3(squadScale,1,squadScale);
			
			// show new size
			if (n+100==selectedSquad)
				sizeText.Text = enemySquadSize[n].ToString();
			}
					
		
}
/// <summary>
/// Meant to run every frame. A timer of exactly 0 means no tint is pending. A timer of 0.4 at about
/// 0.016 s per frame lasts roughly 25 frames. The squad then goes back to yellow if selected or
/// white otherwise, and the timer is set to exactly 0.
/// </summary>
public virtual void  UpdateDeleteMan (   )  {
		int n;

		for (n=0; n<numFriendlySquads; n++)
		{
			if (deletedFriendlySquads[n]!=0)
				continue;

			if (friendlyDeleteManTimer[n]!=0)
			{
				friendlyDeleteManTimer[n]=friendlyDeleteManTimer[n]-Time.deltaTime;
				if (friendlyDeleteManTimer[n]<0)
				{
					if (n==selectedSquad)
						friendlyObject[n].transform.GetComponent<Renderer>().material.color = Color.yellow;
					else
						friendlyObject[n].transform.GetComponent<Renderer>().material.color = Color.white;
					friendlyDeleteManTimer[n]=0;
				}
			}
		}

		for (n=0; n<numEnemySquads; n++)
		{
			if (deletedEnemySquads[n]!=0)
				continue;
			
			if (enemyDeleteManTimer[n]!=0)
			{
				enemyDeleteManTimer[n]=enemyDeleteManTimer[n]-Time.deltaTime;
				if (enemyDeleteManTimer[n]<0)
				{
					// selectedSquad is encoded, so an enemy matches when n equals selectedSquad
					// minus 100.
					if (n==selectedSquad-100)
						enemyObject[n].transform.GetComponent<Renderer>().material.color = Color.yellow;
					else
						enemyObject[n].transform.GetComponent<Renderer>().material.color = Color.white;
					enemyDeleteManTimer[n]=0;
				}
			}
		}
}
/// <summary>
/// Friendly index only. A target within 0.7 on both axes, such as squad (1.0, 2.0) and target (1.5,
/// 1.6), becomes a direct move: end and final are both the target, and pathSize 0 means no stored
/// cells. Returns 1. Any farther target returns 0 and changes nothing.
/// </summary>
public virtual int  ShortPath ( int  squadNum  ,  float  x  ,  float  z  )  {
		float squadX;
		float squadZ;

		squadX=friendlySquadX[squadNum];
		squadZ=friendlySquadZ[squadNum];
		
		if (Mathf.Abs(x-squadX) < 0.7f && Mathf.Abs(z-squadZ) < 0.7f)
			{
			friendlySquadStartX[squadNum]=squadX;
			friendlySquadStartZ[squadNum]=squadZ;
			
			friendlySquadEndX[squadNum]=friendlySquadFinalX[squadNum]=x;
			friendlySquadEndZ[squadNum]=friendlySquadFinalZ[squadNum]=z;

			friendlySquadPathPosition[squadNum]=1;
			friendlySquadPathSize[squadNum]=0;

			AdjustSquadAngleSpeed(squadNum);

			friendlySquadGround[squadNum]=GetTerrainSpeedUnderSquad(squadNum);
			SetSquadMarchIcon(squadNum,1);// Fix initial rotation
			friendlySquadMovementFlag[squadNum]=1;
			
			// Clears markers left from any earlier path, because this move has no cells to show.
			deletePathSquares();

			return 1;
			}
		else
			return 0;
}
/// <summary>
/// Copies pathScript.finalPath into this squad's block of 252 entries in a flat array. Each entry
/// is a map cell number, row * mapWidth + column.
/// </summary>
public virtual void  addSquadPath ( int  squadNum  ,  float  x  ,  float  z  )  {
		int n;
		int startPos;
		float mapPos;

		if (squadNum<100)
		{
			startPos=squadNum * 252;
			friendlySquadPathSize[squadNum]=pathScript.finalPathSize;
			for (n=0;n<friendlySquadPathSize[squadNum];n++)
				friendlySquadPaths[n + startPos]=pathScript.finalPath[n];

			friendlySquadPathPosition[squadNum]=0;

			friendlySquadStartX[squadNum]=friendlySquadX[squadNum];
			friendlySquadStartZ[squadNum]=friendlySquadZ[squadNum];

			// The first cell becomes the first segment's end. For example, cell 2*mapWidth+6 gives
			// x = 6/3 - 12.85 = -10.85 and z = 7.86 - 2/3, about 7.19. The caller's x and z become
			// the final target.
			mapPos=friendlySquadPaths[startPos]%mapWidth;
			friendlySquadEndX[squadNum]=(mapPos/3) - 12.85f;
			friendlySquadEndZ[squadNum]=7.86f - (Mathf.Floor(friendlySquadPaths[startPos]/mapWidth)/3);

			friendlySquadFinalX[squadNum]=x;
			friendlySquadFinalZ[squadNum]=z;

			AdjustSquadAngleSpeed(squadNum);

			friendlySquadGround[squadNum]=GetTerrainSpeedUnderSquad(squadNum);
			SetSquadMarchIcon(squadNum,1);

			// Progress restarts at 0. ShowAllPaths and ShowGroupPaths hide every cell whose index
			// is at or below it.
			friendlySquadPathProgress[squadNum]=0;
			friendlySquadMovementFlag[squadNum]=1;

			// The path is drawn only for the squad in realSelectedSquad, and only when
			// selectedSquad has no group. PathDelayTimer is set three seconds ahead.
			if (squadNum==realSelectedSquad)
			{
				PathDelayTimer=Time.time+3;
				if (friendlySquadGroup[selectedSquad]==-1)
					ShowPath(squadNum);
			}
		}
		else
		{
			//enemy version
			squadNum-=100;
			startPos=squadNum*252;

			// Enemy paths keep at most 4 cells. enemyFinalGoal stays 1 only when the whole path
			// fits, so a 7-cell path keeps its first 4 cells and sets it to 0. The final x and z
			// still hold the caller's target.
			enemySquadPathSize[squadNum]=pathScript.finalPathSize;
			enemyFinalGoal[squadNum]=1;
			if (enemySquadPathSize[squadNum]>4)
			{
				enemySquadPathSize[squadNum]=4;
				enemyFinalGoal[squadNum]=0;	// mark this as a non final destination
			}

			for (n=0;n<enemySquadPathSize[squadNum];n++)
				enemySquadPaths[n + startPos]=pathScript.finalPath[n];

			enemySquadPathPosition[squadNum]=0;

			enemySquadStartX[squadNum]=enemySquadX[squadNum];
			enemySquadStartZ[squadNum]=enemySquadZ[squadNum];

			mapPos=enemySquadPaths[startPos]%mapWidth;
			enemySquadEndX[squadNum]=(mapPos/3) - 12.85f;
			enemySquadEndZ[squadNum]=7.86f - (Mathf.Floor(enemySquadPaths[startPos]/mapWidth)/3);
			
			enemySquadFinalX[squadNum]=x;
			enemySquadFinalZ[squadNum]=z;

			// These helpers take encoded indices, so 100 is added back. Unlike the friendly
			// branch, no movement flag is set here.
			AdjustSquadAngleSpeed(squadNum+100);

			enemySquadGround[squadNum]=GetTerrainSpeedUnderSquad(squadNum+100);
			SetSquadMarchIcon(squadNum+100,1);

			enemySquadPathProgress[squadNum]=0;
		}
}
/// <summary>
/// Sets a factor of 0.7 when both the x and z spans of the current segment exceed 0.15, and 1
/// otherwise. Start (0,0) to end (0.33,0.33) gives 0.7, and end (0.33,0.1) gives 1. It must run
/// after start and end are set.
/// </summary>
public virtual void  AdjustSquadAngleSpeed ( int  squadNum  )  { 
		if (squadNum<100)
		{
			friendlySquadAngle[squadNum]=1;

			if (Mathf.Abs(friendlySquadStartX[squadNum] - friendlySquadEndX[squadNum])>0.15f)
				if (Mathf.Abs(friendlySquadStartZ[squadNum] - friendlySquadEndZ[squadNum])>0.15f)
					friendlySquadAngle[squadNum]=0.7f;
		}
		else
		{
			squadNum-=100;
			enemySquadAngle[squadNum]=1;
			
			if (Mathf.Abs(enemySquadStartX[squadNum] - enemySquadEndX[squadNum])>0.15f)
				if (Mathf.Abs(enemySquadStartZ[squadNum] - enemySquadEndZ[squadNum])>0.15f)	
					enemySquadAngle[squadNum]=0.7f;
		}
}
/// <summary>
/// Chooses frame n and applies friendU/friendV or enemyU/enemyV as the texture offset. Frame 0
/// means stopped. Moving gives 2, or 1 when heading toward smaller x. Condition 10 or less adds 4;
/// otherwise speed 2 adds 2. Running left with condition 50 gives 3, and walking right with
/// condition 8 gives 6.
/// </summary>
public virtual void  SetSquadMarchIcon ( int  squadNum  ,  int  firstTime  )  {
		int n;

		if (squadNum<100)
		{
			// Without firstTime, a segment with an x span of 0.1 or less keeps its current frame,
			// so mostly vertical moves don't flip the sprite.
			if (firstTime!=0 || Mathf.Abs(friendlySquadEndX[squadNum] - friendlySquadStartX[squadNum])>0.1f)
			{
				if (friendlySquadPathPosition[squadNum]==-1 || friendlySquadSpeed[squadNum]==0)
					n=0;
				else
				{
					n=2;

					if (friendlySquadEndX[squadNum]<friendlySquadStartX[squadNum])
						n=1;
		
					// checking squad condition to see if tired

						if (friendlySquadCondition[squadNum]<=10)	
							n = n + 4;
						else
						{
							if (friendlySquadSpeed[squadNum]==2)  //running
								n = n + 2;
						}
				}
	
				friendlyObject[squadNum].transform.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(friendU[n],friendV[n]));
			}
		}
		else
		{
			squadNum-=100;
			if (firstTime!=0 || Mathf.Abs(enemySquadEndX[squadNum] - enemySquadStartX[squadNum])>0.1f)
			{
				if (enemySquadPathPosition[squadNum]==-1 || enemySquadSpeed[squadNum]==0)
					n=0;
				else
				{
					n=2;

					if (enemySquadEndX[squadNum]<enemySquadStartX[squadNum])
						n=1;
		
					//checking squad condition to see if tired

						if (enemySquadCondition[squadNum]<=10)	
							n = n + 4;
						else
						{
							if (enemySquadSpeed[squadNum]==2)  //running
								n = n + 2;
						}

				}
				
				enemyObject[squadNum].transform.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(enemyU[n],enemyV[n]));
			}
		}
}
/// <summary>
/// Friendly index only. Draws one arrow per path cell except the last, then a destination marker at
/// the final target shifted 0.08 in x. Unlike the other two show methods, it doesn't skip cells
/// already walked.
/// </summary>
public virtual void  ShowPath ( int  squadNum  )  {
		int n;
		int startPos;
		int step1;
		int step2;
		float mapPos;
		GameObject instantiatedPathSquare = null;
		float pX;
		float pZ;
		float dA;

		deletePathSquares();

		//creating direction squares in the correct direction
		
		startPos = squadNum * 252;

		for (n=0;n<friendlySquadPathSize[squadNum]-1;n++)
		{
		mapPos=friendlySquadPaths[n + startPos];
		pX=(mapPos%mapWidth)/3 - 12.85f;
		pZ= 7.86f - Mathf.Floor(mapPos/mapWidth)/3;
		instantiatedPathSquare = (GameObject) Instantiate(pathSquare);
		instantiatedPathSquare.name="p" + n;
		instantiatedPathSquare.transform.position=new Vector3(pX,0.02f,pZ);
		instantiatedPathSquare.transform.localScale=new Vector3(0.33f,1,0.33f);
	
		// The angle comes from the neighbour offset: -1 gives 0, -mapWidth gives 90, -mapWidth-1
		// gives 45, -mapWidth+1 gives 135, +mapWidth gives 270, +mapWidth+1 gives 225 and
		// +mapWidth-1 gives 315. Any other step, +1 included, keeps 180. With mapWidth 40, going
		// from 85 to 46 is -39, which gives 135.
		dA=180; // rotation angle
		step1=friendlySquadPaths[n + startPos];
		step2=friendlySquadPaths[n + startPos + 1];
		if (step2==step1-1)
			dA=0;
			else
				if (step2==step1-mapWidth)
					dA=90;
					else
						if (step2==step1-mapWidth+1)
							dA=135;
							else
								if (step2==step1-mapWidth-1)
									dA=45;
									else
										if (step2==step1+mapWidth)
											dA=270;
											else
												if (step2==step1+mapWidth+1)
													dA=225;
													else
														if (step2==step1+mapWidth-1)
															dA=315;

		instantiatedPathSquare.transform.Rotate(Vector3.up * dA);
		}

		// Show Destination Icon
		instantiatedPathSquare = (GameObject) Instantiate(destinationSquare);
		// After the loop, n equals pathSize-1, or 0 for an empty path. The destination therefore
		// takes the next name, and n+1 counts every marker for deletePathSquares.
		instantiatedPathSquare.name="p" + n;
		instantiatedPathSquare.transform.position=new Vector3(friendlySquadFinalX[squadNum] + 0.08f,0.02f,friendlySquadFinalZ[squadNum]);
		instantiatedPathSquare.transform.localScale=new Vector3(0.33f,1,0.33f);

		numPathSquares=n+1; // for deletion
}
/// <summary>
/// Draws the unwalked part of every live friendly squad's path. Names come from the running
/// numPathSquares, which deletePathSquares has just reset to 0, so the names stay contiguous.
/// PathDelayTimer becomes 0 as soon as any squad has a path.
/// </summary>
public virtual void  ShowAllPaths (   )  {
		int n;
		int startPos;
		int step1;
		int step2;
		float mapPos;
		GameObject instantiatedPathSquare = null;
		float pX;
		float pZ;
		float dA;
		int z;

		deletePathSquares();

		//creating direction squares in the correct direction
		for (z=0; z<numFriendlySquads; z++)
		{
			if (deletedFriendlySquads[z]!=0)
				continue;

			if (friendlySquadPathSize[z]>0)
			{
				PathDelayTimer=0;
				
				startPos = z * 252;
				for (n=0;n<friendlySquadPathSize[z]-1;n++)
				{
				// For example, pathSize 6 with progress 2 draws arrows only for n = 3 and 4,
				// followed by the destination marker.
				if (n<=friendlySquadPathProgress[z]) continue; //skip steps already walked

				mapPos=friendlySquadPaths[n + startPos];
				pX=(mapPos%mapWidth)/3 - 12.85f;
				pZ= 7.86f - Mathf.Floor(mapPos/mapWidth)/3;
				instantiatedPathSquare = (GameObject) Instantiate(pathSquare);
				instantiatedPathSquare.name="p" + numPathSquares;
				numPathSquares++;

				instantiatedPathSquare.transform.position=new Vector3(pX,0.02f,pZ);
				instantiatedPathSquare.transform.localScale=new Vector3(0.33f,1,0.33f);
			
				dA=180; // rotation angle
				step1=friendlySquadPaths[n + startPos];
				step2=friendlySquadPaths[n + startPos + 1];
				if (step2==step1-1)
					dA=0;
					else
						if (step2==step1-mapWidth)
							dA=90;
							else
								if (step2==step1-mapWidth+1)
									dA=135;
									else
										if (step2==step1-mapWidth-1)
											dA=45;
											else
												if (step2==step1+mapWidth)
													dA=270;
													else
														if (step2==step1+mapWidth+1)
															dA=225;
															else
																if (step2==step1+mapWidth-1)
																	dA=315;

				instantiatedPathSquare.transform.Rotate(Vector3.up * dA);
				}

				// Show Destination Icon
				instantiatedPathSquare = (GameObject) Instantiate(destinationSquare);
				instantiatedPathSquare.name="p" + numPathSquares;
				instantiatedPathSquare.transform.position=new Vector3(friendlySquadFinalX[z] + 0.08f,0.02f,friendlySquadFinalZ[z]);
				instantiatedPathSquare.transform.localScale=new Vector3(0.33f,1,0.33f);
				numPathSquares++;
			}
		}
}
/// <summary>
/// Works like ShowAllPaths, limited to squads whose group value equals g, plus squad g itself.
/// Afterwards PathDelayTimer is set three seconds ahead, even if nothing was drawn.
/// </summary>
public virtual void  ShowGroupPaths ( int  g  )  {
		int n;
		int startPos;
		int step1;
		int step2;
		float mapPos;
		GameObject instantiatedPathSquare = null;
		float pX;
		float pZ;
		float dA;
		int z;


		deletePathSquares();

		//creating direction squares in the correct direction
		for (z=0; z<numFriendlySquads; z++)
		{
			// A squad passes this filter when its group value is g or when it is squad g.
			if (deletedFriendlySquads[z]!=0 || (friendlySquadGroup[z]!=g && g!=z))
				continue;

			if (friendlySquadPathSize[z]>0)
			{
				startPos = z * 252;
				for (n=0;n<friendlySquadPathSize[z]-1;n++)
				{
				if (n<=friendlySquadPathProgress[z]) continue; //skip steps already walked

				mapPos=friendlySquadPaths[n + startPos];
				pX=(mapPos%mapWidth)/3 - 12.85f;
				pZ= 7.86f - Mathf.Floor(mapPos/mapWidth)/3;
				instantiatedPathSquare = (GameObject) Instantiate(pathSquare);
				instantiatedPathSquare.name="p" + numPathSquares;
				numPathSquares++;

				instantiatedPathSquare.transform.position=new Vector3(pX,0.02f,pZ);
				instantiatedPathSquare.transform.localScale=new Vector3(0.33f,1,0.33f);
			
				dA=180; // rotation angle
				step1=friendlySquadPaths[n + startPos];
				step2=friendlySquadPaths[n + startPos + 1];
				if (step2==step1-1)
					dA=0;
					else
						if (step2==step1-mapWidth)
							dA=90;
							else
								if (step2==step1-mapWidth+1)
									dA=135;
									else
										if (step2==step1-mapWidth-1)
											dA=45;
											else
												if (step2==step1+mapWidth)
													dA=270;
													else
														if (step2==step1+mapWidth+1)
															dA=225;
															else
																if (step2==step1+mapWidth-1)
																	dA=315;

				instantiatedPathSquare.transform.Rotate(Vector3.up * dA);
				}

				// Show Destination Icon
				instantiatedPathSquare = (GameObject) Instantiate(destinationSquare);
				instantiatedPathSquare.name="p" + numPathSquares;
				instantiatedPathSquare.transform.position=new Vector3(friendlySquadFinalX[z] + 0.08f,0.02f,friendlySquadFinalZ[z]);
				instantiatedPathSquare.transform.localScale=new Vector3(0.33f,1,0.33f);
				numPathSquares++;
			}
		}
		PathDelayTimer=Time.time+3;
}
/// <summary>
/// Finds every marker from "p0" to "p" plus (numPathSquares-1) by a scene-wide name search. This
/// works only because each show method numbers its markers from 0 without gaps.
/// </summary>
public virtual void  deletePathSquares (   )  {
		int n;

		for (n=0;n<numPathSquares;n++)
			Destroy(GameObject.Find("p" + n));

		numPathSquares=0;
}
/// <summary>
/// Both paths are resolved to absolute form. The root ends in exactly one separator, so base
/// "/d/camp" does not match "/d/campaign/x". Base "/d/" with "A/m.txt" passes, and "../x" fails.
/// The base is joined without a separator, so callers pass one ending in "/". Any exception gives
/// false, and the comparison is case-sensitive.
/// </summary>
private static bool IsInsideFolder ( string  baseDir  ,  string  relativePath  )  {
		try
		{
			string root = Path.GetFullPath(baseDir.Length == 0 ? "." : baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(baseDir.Length == 0 ? relativePath : baseDir + relativePath);
			return full.StartsWith(root, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
}
public virtual void  checkForCampaigns (   )  {
					string[] directoryNames;
					string downloadDir;
					int n;
					int found;
					int prefixLength;

						// GetDirectories on "." returns entries such as "./Name", so 2 characters
						// are cut. Under runtimes 1 and 2, the persistent path plus one separator
						// is cut instead.
						downloadDir=".";
						prefixLength=2;

						if (myRuntime==1 || myRuntime==2)
						{
							downloadDir=Application.persistentDataPath;
							prefixLength=downloadDir.Length + 1;
						}

						directoryNames=Directory.GetDirectories(downloadDir);

						found = 0;
						// Names are cut in place until "Tutorials" is found. If it is found, the
						// directory list is loaded; otherwise the download starts.
						for (n=0;n<directoryNames.Length;n++)
						{
							directoryNames[n] = directoryNames[n].Substring(prefixLength);
							if (directoryNames[n] == "Tutorials")
								{
								found=1;
								break;
								}
						}

						if (found==0)
						{
							// buttonDown 13 is the first download state, and campaignCode 1
							// selects the index to request. The store, play and help buttons move
							// to z -40 while downloading.
							buttonDown = 13;
							campaignCode = 1;
							downloadCampaigns();
							Vector3 storePosition;
							Vector3 playPosition;
							Vector3 helpPosition;

								storePosition=storeButton.transform.localPosition;
								storePosition.z = -40;
								storeButton.transform.localPosition=storePosition;
								playPosition=playButton.transform.localPosition;
								playPosition.z = -40;
								playButton.transform.localPosition=playPosition;
								helpPosition=helpButton.transform.localPosition;
								helpPosition.z = -40;
								helpButton.transform.localPosition=helpPosition;
						}
						else
						{
							loadDirectories();
							StoreDownload();
						}
}
/// <summary>
/// Each call moves one step: state 13 requests the index, 14 waits for it, 15 fetches mission lists
/// and files, and 20 ends. downloadTime adds deltaTime on every call, and past 60 it alerts,
/// disposes and sets 20. nextDir is empty or the persistent path with "/".
/// </summary>
public virtual void  downloadCampaigns (   )  {
					int n;
					int m;
					string url = null;
					string downloadStr;
					string nextDir;

					downloadTime=downloadTime + Time.deltaTime;
					if (downloadTime>60)
					{
						Alert("Cannot connect. Please exit game and try later.");
					download.Dispose(); //sent this to kill new download stalling
					buttonDown = 20;
					}

					nextDir=String.Empty;
					if (myRuntime==1 || myRuntime==2)
					{
						nextDir=Application.persistentDataPath;
						nextDir=nextDir + "/";
					}

					// The download panel moves to x 47 before the index request goes out.
					if (buttonDown==13)
						{
						Vector3 panelPosition;

								panelPosition=downloadPanel.transform.position;
								panelPosition.x = 47;
								downloadPanel.transform.position=panelPosition;
								if (campaignCode==1)
									url = "http://campaigns.example/start/d.txt";
								
							download = new WWW(url);
							buttonDown = 14;
						}
					else
					if (buttonDown==14)  //wait for www return
					{
						// A request error ends the machine at state 20 with an alert.
						if (download.error != null)
							{
							Alert("Cannot connect. Please exit game and try later.");
							download.Dispose();
							buttonDown = 20;
							}
						else
						if  (download.isDone && download.error == null)
						{
							// Finished text containing "DOCTYPE" or "Host not found" counts as a
							// failed connection.
							downloadStr= download.text;
							if (downloadStr.Contains("DOCTYPE") || downloadStr.Contains("Host not found"))
								{
								Alert("Cannot connect. Please exit game and try later.");
								download.Dispose();
								buttonDown = 20;
								}
							else
								{
								//parse results
								results = downloadStr.Split("\n"[0]);
								// Each line, trimmed of spaces and a trailing "\r", is a directory
								// name. It is created under nextDir only if it stays inside. The
								// machine then enters state 15 at dirCount 0, with missionCount -1
								// meaning the list is still to be fetched.
								for (n=0;n<results.Length;n++)
								{
									results[n] = results[n].Trim();
									if (IsInsideFolder(nextDir, results[n]))
										Directory.CreateDirectory(nextDir + results[n]);
								}
								download.Dispose();
								buttonDown = 15;
								missionCount=-1;
								dirCount=0;
								missionWaiting=0;
								}
						}
					}
					else
					if (buttonDown==15)  //downloading missions
					{
						// The list for results[dirCount] comes from a file named after it with
						// ".txt". missionWaiting 1 marks a request in flight, and spaces are sent
						// as %20.
						if (missionCount==-1)  //download txt
						{
							if (missionWaiting==0)
							{
								url = "http://campaigns.example/start/" + results[dirCount] + ".txt";
								url=url.Replace(" ", "%20"); //was a space in directory names
								download = new WWW(url);
								missionWaiting=1;
							}
							else
							if (download.isDone)
							{
								downloadStr= download.text;
								missionResults = downloadStr.Split("\n"[0]);
								for (n=0;n<missionResults.Length;n++)
									missionResults[n] = missionResults[n].Trim();
								download.Dispose();
								missionCount=0;
								missionWaiting=0;
							}
						}
						else
						{
							// Download mission
							if (missionWaiting==0)
							{
								// Fetches missionResults[missionCount] from the current directory.
								url = "http://campaigns.example/start/" + results[dirCount] + "/" + missionResults[missionCount];
								url=url.Replace(" ", "%20"); //was a space in directory names
								download = new WWW(url);
								missionWaiting=1;
							}
							else
							if (download.isDone)
							{
								downloadStr= download.text;
								download.Dispose();
								try
								{
								// Files that would land outside nextDir are skipped, but the
								// counters still advance.
								if (IsInsideFolder(nextDir, results[dirCount] + "/" + missionResults[missionCount]))
								{
								StreamWriter outfile = new StreamWriter(nextDir + results[dirCount] +"/" + missionResults[missionCount]);
								outfile.Write(downloadStr);
								outfile.Close();
								}
								missionWaiting=0;
								missionCount++;
								// When a list runs out, the next directory begins again at
								// missionCount -1.
								if (missionCount>=missionResults.Length)
								{
									dirCount++;
									missionCount=-1;
									missionWaiting=0;
									if (dirCount>=results.Length)
									{
										//All downloads are done
										m=0;
										// Names not ending in "1" are joined with ", ". For
										// example, "Tutorials", "Alpha1" and "Beta" give
										// "Tutorials, Beta are ready to play"; a single name gets
										// "is ready to play".
										for (n=0;n<results.Length;n++)
										if (!(results[n].EndsWith("1")))
										{
											if (m==0)
												downloadStr=results[n];
											else
												downloadStr=downloadStr + ", " + results[n];
											m++;
										}

										if (m==1)
											downloadStr=downloadStr + " is ready to play";
										else
											downloadStr=downloadStr + " are ready to play";

										loadDirectories(); //update directory array
										Alert(downloadStr);
										buttonDown = 20;
										StoreDownload();
									}
								}
								}
								catch (Exception)
								{
									// Any exception while writing or advancing stops the machine
									// at state 20.
									Alert("Saving failed!");
									buttonDown = 20;
								}
							}
						}
					}
}
}

using System;
using UnityEngine;
using UnityScript.Lang;
public partial class EditorGUIScript : MonoBehaviour{
	public virtual void  Update (){
		int  savedSelectedSquad;
		int  i;
		int  j;
		int  m;
		int  listSize;
		int  tile;
		float  x;
		float  z;
		float  newX;
		float  newZ;
		float  mPosX2;
		float  mPosY2;
		float  scrollSpeed;
		Vector2  mPos;
		Vector3  newMove;
		Vector3  moveTo;


		// lastDown must take the old value before currentDown is refreshed, so the two differ only
		// on the frame a touch begins or ends. With no touches, mPosX/mPosY keep the last touched
		// position, so release handling still sees where the finger left.
		lastDown = currentDown;
		if(Input.touchCount > 0){
			mPosX = Input.GetTouch (0).position.x;
			mPosY = Input.GetTouch (0).position.y;
			currentDown = true;
		} else {
			currentDown = false;
		}
		
		// StoreDownload is called on every frame while downloadStore stays 0.
		if(downloadStore==0) StoreDownload();
		
		// This will be the master speed that controls the game.
		float c = timeSpeed;
		
		// Check this before speed==0 so you can unpause - buttonDown is just for a shield to block out a 
		// whole bunch of code:  squad moving, fights, castles...
		if(paused || buttonDown >0) c = 0;
		
		
		if(buttonDown == 20){
			buttonDown=7;
			Vector3 downloadPanelPos=downloadPanel.transform.position;
			downloadPanelPos.x = -126;
			downloadPanel.transform.position=downloadPanelPos;
		}
		
		if (buttonDown == 6) PlayGameButton();
		
		// During states 13-15 the move and tap timers do not advance.
		if (buttonDown > 12 && buttonDown < 16) downloadCampaigns ();
		else {
			squadMoveTimer+=Time.deltaTime;
			tapTimer += Time.deltaTime;
		
			// Fixed 0.04 s steps, so squads move 25 times a second at any frame rate. A 0.1 s
			// frame runs two steps and keeps 0.02 s for the next frame. The timer still drains
			// while c is 0, so pausing never builds up a burst of moves for later.
			while(squadMoveTimer >.04f){
				squadMoveTimer-=.04f;
				if(c!=0)  MoveSquads(c);  
			}
		}
		
		
		//  STEP #1  LOOKING 
		if((inputFirstDown() && buttonDown == -1 && !paused)){
			if(alert==false) CheckSelectSquad();
		}
		
		//  STEP #2  FIRST TARGET
		if(inputFirstUp() && newSelectedSquad!=-1){
			SelectNewSquad();
		}
		
		//  STEP #4  NO START DRAG
		if(!inputDown() && buttonDown == -1){
			dragX = -400;
		}
		
		
		// Either a drag (state 11) is released, or a tap comes in move state 1 with a real squad
		// selected. The selectedSquad < 100 test must come before indexing the squad arrays.
		if((buttonDown == 11&&inputFirstUp()) ||   (inputFirstDown() && selectedSquad>-1 && selectedSquad<100 && buttonDown == 1 && alert==false)){
			// x = -20 lies outside the area the camera is kept to, so the destination flag is out
			// of view.
			dragDestinationSquare.transform.position=new Vector3(-20, .02f, -2);
			if(buttonDown==11) Vector.DestroyLine (ref  selectionLine);
		
			p=camera.ScreenToWorldPoint (new Vector3(mPosX, mPosY, camera.nearClipPlane));  // But don't move off the map.
			if(p.x<moveLeftLimit) p.x=moveLeftLimit;
			if(p.x>moveRightLimit) p.x=moveRightLimit;
			if(p.z>moveTopLimit) p.z=moveTopLimit;
			if(p.z<moveBottomLimit) p.z=moveBottomLimit;	
		
			if(friendlySquadGroup[selectedSquad]==-1){  //  Single squad move
				i=-1;
	
				// A squad in a fight gets no destination. i stays -1 and the panel is left as it
				// is.
				if(friendlyFightList[selectedSquad]==-1){
					realSelectedSquad=selectedSquad;
					i=NewDestination (p.x, p.z);
					

				}
				if(i!=-1){
					buttonDown=-1;
					Vector3 moveTextPanelPos=moveTextPanel.transform.position;
					moveTextPanelPos.z = - 19;
					moveTextPanel.transform.position=moveTextPanelPos;
					ShowBottomButtons();
				}
			} else {
				//  Group move
				savedSelectedSquad=selectedSquad;
				if(friendlySquadGroup[selectedSquad]==100) j=selectedSquad;  //  Map group is 100
				else j=friendlySquadGroup[selectedSquad];
				
				// Each member aims at a random point 0.2 to 0.8 into the target tile. For p.x 4.7
				// this is 4.2 to 4.8.
				x=(float) Math.Floor(p.x);    //  This is the target point for the whole group
				z=(float) Math.Floor(p.z);

				// This first call checks reachability for the selected squad. The loop then
				// replans every member, including that squad.
				i=NewDestination (p.x, p.z);  //  NewDestination sets up the squad path and returns the # of where to go. -1 is unreachable.
				if(i!=-1){
					for(m=0; m<numFriendlySquads;m++){
						if(deletedFriendlySquads[m]!=0) continue;
						if((friendlySquadGroup [m]!=j && m !=j) || friendlyFightList [m]!=-1) continue;  // If not in group or in a fight.
						// NewDestination works on selectedSquad, so it is switched per member and
						// restored afterwards.
						selectedSquad=m;
						//  Calculate a new spot to walk toward next to the # of the first target
						//  Center of newX is .2+X offset which goes to .8+X.  Same for Z
						// This is so they don't form a single line to the target.

						newX=x+ .2f+UnityEngine.Random.value*.6f;
						newZ=z+ .2f+UnityEngine.Random.value*.6f;
						NewDestination (newX, newZ); //No alerts here since they are repeats.
		
					}
					ShowGroupPaths(j);
					buttonDown=-1;   // Keep expanded menu up.
					Vector3 moveTextPanelPos=moveTextPanel.transform.position;
					moveTextPanelPos.z = - 19;
					moveTextPanel.transform.position=moveTextPanelPos;
					ShowBottomButtons();
				}
				selectedSquad=savedSelectedSquad;
			}
			
			dragX=-400;
			if(buttonDown==11) Vector.DestroyLine (ref selectionLine);
			// The state always returns to -1, even when the destination is unreachable.
			buttonDown=-1;
		}
		
		// MAP SCROLLING - not on a squad, not on a menu, not pressing on dragX
		if(inputDown()  && buttonDown==-1 && !isMouseOnSquad()    &&   dragX==-400 && newSelectedSquad==-1){
			p=uiCamera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, uiCamera.nearClipPlane));  // Get mouse position
			if(p.z>-7){
				mapScrollX=p.x;   //  Save starting position to scroll by diff
				mapScrollZ=p.z;
				cameraScrollX=camera.transform.position.x;  // Save camera position to scroll
				cameraScrollZ=camera.transform.position.z;
				buttonDown = 17;  // Change Tap State
			}
		} else if (buttonDown==17){   //  Map scroll state
			if(!inputDown()){
				zoomStart=camera.orthographicSize; 
				buttonDown=-1;
			} else {
				p=uiCamera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, uiCamera.nearClipPlane)); // See where you are 
				//   Camera/Map Start position - current position  = distance to move.
				newX = mapScrollX - p.x +cameraScrollX;
				newZ = mapScrollZ - p.z +cameraScrollZ;
				
				// The camera only moves if the screen edge is still inside the limit. If the move
				// overshoots, it is pulled back by the excess: an edge landing at 15.4 shifts the
				// camera back 0.4. The limits are 15 and -13 in x, 7.9 and -8 in z.
				if(newX>camera.transform.position.x){
					moveTo=camera.ScreenToWorldPoint(new Vector3(cameraMaxX.x, 0, camera.nearClipPlane));  // Get current position
					if(moveTo.x<15){
						Vector3 cameraPos=camera.transform.position;
						cameraPos.x = newX;
						camera.transform.position=cameraPos;
						moveTo=camera.ScreenToWorldPoint(new Vector3(cameraMaxX.x, 0, camera.nearClipPlane));  // Get current position
						if(moveTo.x>15){  // Is camera position off the edge? Back off
							Vector3 backOffPos=camera.transform.position;
							backOffPos.x =camera.transform.position.x - (moveTo.x-15);
							camera.transform.position=backOffPos;
						}
					}
				} else {
					moveTo=camera.ScreenToWorldPoint(new Vector3(cameraMinX.x, 0, camera.nearClipPlane));
					if(moveTo.x>-13){
						Vector3 cameraPos=camera.transform.position;
						cameraPos.x = newX;
						camera.transform.position=cameraPos;
						moveTo=camera.ScreenToWorldPoint(new Vector3(cameraMinX.x, 0, camera.nearClipPlane));
						if(moveTo.x<-13){
							Vector3 backOffPos=camera.transform.position;
							backOffPos.x =camera.transform.position.x - (moveTo.x+13);
							camera.transform.position=backOffPos;
						}
					}
				}
				
				if(newZ>camera.transform.position.z){
					moveTo=camera.ScreenToWorldPoint(new Vector3(0, cameraMaxZ.y, camera.nearClipPlane));
					if(moveTo.z<7.9f){
						Vector3 cameraPos=camera.transform.position;
						cameraPos.z = newZ;
						camera.transform.position=cameraPos;
						moveTo=camera.ScreenToWorldPoint(new Vector3(0, cameraMaxZ.y, camera.nearClipPlane));
						if(moveTo.z>7.9f){
							Vector3 backOffPos=camera.transform.position;
							backOffPos.z =camera.transform.position.z - (moveTo.z-7.9f);
							camera.transform.position=backOffPos;
						}
					}
				} else {
					moveTo=camera.ScreenToWorldPoint(new Vector3(0, cameraMinZ.y, camera.nearClipPlane));
					// Unlike the other three edges, the back-off check here runs whether or not
					// the camera moved.
					if(moveTo.z>-8){
						Vector3 cameraPos=camera.transform.position;
						cameraPos.z = newZ;
						camera.transform.position=cameraPos;
					}
					moveTo=camera.ScreenToWorldPoint(new Vector3(0, cameraMinZ.y, camera.nearClipPlane));
					if(moveTo.z<-8){
						Vector3 backOffPos=camera.transform.position;
						backOffPos.z =camera.transform.position.z - (moveTo.z+8);
						camera.transform.position=backOffPos;
					}
				}
				// The start points are rebased every frame, so the next frame scrolls by the new
				// difference only.
				p=uiCamera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, uiCamera.nearClipPlane));  // Get current position
				mapScrollX = p.x;  //  Save starting position to scroll by diff
				mapScrollZ = p.z;
				cameraScrollX=camera.transform.position.x;
				cameraScrollZ=camera.transform.position.z;
			}  
		}
		
		if (Input.touchCount ==2 && buttonDown==-1 && ClickedOnSquad()==-1){
			moveTo=uiCamera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, uiCamera.nearClipPlane));
			mPosX2=Input.GetTouch (1).position.x;
			mPosY2=Input.GetTouch (1).position.y;
			newMove=uiCamera.ScreenToWorldPoint(new Vector3(mPosX2, mPosY2, uiCamera.nearClipPlane));
			zoomZ = lastZoomZ=Vector3.Distance (moveTo, newMove);
			
			zoomCenterX=(mPosX+mPosX2)/2;
			zoomCenterY=(mPosY+mPosY2)/2;
			buttonDown=16;

		}else if (buttonDown==16){
			if(Input.touchCount !=2){
				zoomStart=camera.orthographicSize; 
				buttonDown=-1;
			} else {
				moveTo=uiCamera.ScreenToWorldPoint(new Vector3(mPosX, mPosY, uiCamera.nearClipPlane));
				mPosX2=Input.GetTouch (1).position.x;
				mPosY2=Input.GetTouch (1).position.y;
				newMove=uiCamera.ScreenToWorldPoint(new Vector3(mPosX2, mPosY2, uiCamera.nearClipPlane));
				// c is reused for the finger distance. It was already 0 because buttonDown is
				// above 0, and the state stays 16, so the simulation block below is skipped.
				c=Vector3.Distance (moveTo, newMove);
				// New zoom is zoomStart minus half the change in finger distance. With zoomStart 6
				// and fingers spreading from 2 to 4 units, the size becomes 5. The result is
				// clamped between aspectSize/3 and aspectSize.
				newZ=(c-zoomZ)/2;
				newZ=zoomStart-newZ;
				if (newZ > aspectSize[gameAspect]) newZ = aspectSize[gameAspect];
				if(newZ <aspectSize[gameAspect]/3)newZ = aspectSize[gameAspect]/3;
				camera.orthographicSize = newZ;

				// Only a widening pinch that is not at minimum size pans x toward the pinch
				// centre. lastZoomZ rises only on widening.
				if(c>lastZoomZ && newZ>aspectSize[gameAspect]/3){
					Vector3 cameraPos=camera.transform.position;
					cameraPos.x =camera.transform.position.x + (zoomCenterX-screenCenterX)* (c - lastZoomZ) * Time.deltaTime *.05f;
					camera.transform.position=cameraPos;
					lastZoomZ=c;
				}
				else c=lastZoomZ;
				
				FixScroll ();
			}
		}
		
		if(inputDown() && selectedSquad!=-1 && selectedSquad<100 && friendlyFightList[selectedSquad]==-1  && buttonDown<40){
			p=camera.ScreenToWorldPoint (new Vector3(mPosX, mPosY, camera.nearClipPlane));  // But don't move off the map.
			if(p.x<moveLeftLimit) p.x=moveLeftLimit;
			if(p.x>moveRightLimit) p.x=moveRightLimit;
			if(p.z>moveTopLimit) p.z=moveTopLimit;
			if(p.z<moveBottomLimit) p.z=moveBottomLimit;	
				
			mPos=camera.WorldToScreenPoint(friendlyObject[selectedSquad].transform.position);   //  
			
			if(buttonDown == -1){  //  Starting dragging mode
				if(dragX!=-400){  // dragX is -400 if there is no dragging going.
					// Compares the squared world distance moved with half of
					// screenRes*size/aspectSize. If that product is 0.5, the finger must travel
					// past 0.5 units. The threshold shrinks as the view zooms in.
					newX=p.x-dragX;  // Figure out how many pixels have moved
					newZ=p.z-dragZ;
					newX*=newX;
					newZ*=newZ;
					newX+=newZ;
					newZ=screenRes*camera.orthographicSize/aspectSize[gameAspect];
					newZ/=2;
					if(newX>newZ){
						buttonDown=11;
					
						selectionLine = new VectorLine("Selection", dragLinePoints, Color.red, null, 2.0f, LineType.Discrete);
						
						newSelectedSquad=-1;
					}
				}
			} else if (buttonDown == 11){
			
				dragDestinationSquare.transform.position=new Vector3(p.x, .02f, p.z);   //Moves the destination flag
		
				
				//threshold is 15% of the screen width/height.
				scrollSpeed=camera.orthographicSize/aspectSize[gameAspect];
				scrollSpeed*=5;
				newMove.x= cameraMaxX.x *.15f;
				newMove.z= Screen.height *.15f;
				if(mPosX>cameraMaxX.x - newMove.x){
					Vector3 cameraPos=camera.transform.position;
					cameraPos.x += scrollSpeed * Time.deltaTime;
					camera.transform.position=cameraPos;
				}
				if(mPosX<cameraMinX.x + newMove.x){
					Vector3 cameraPos=camera.transform.position;
					cameraPos.x -= scrollSpeed * Time.deltaTime;
					camera.transform.position=cameraPos;
				}
				if(mPosY>cameraMaxZ.y - newMove.z){
					Vector3 cameraPos=camera.transform.position;
					cameraPos.z += scrollSpeed * Time.deltaTime;
					camera.transform.position=cameraPos;
				}
				if(mPosY<cameraMinZ.y + newMove.z){
					Vector3 cameraPos=camera.transform.position;
					cameraPos.z -= scrollSpeed * Time.deltaTime;
					camera.transform.position=cameraPos;
				}
				
				FixScroll();
				
				dragLinePoints[0]=mPos;
				moveTo=camera.WorldToScreenPoint (new Vector3(p.x, 0, p.z));
				dragLinePoints[1]=new Vector2(moveTo.x, moveTo.y);
				
				// Red over squads or flags, green on tiles 8-10, blue on 3, white on 7, dark red
				// otherwise.
				tile=GetTileUnderMouse(p.x, p.z);   //  This is the value of the map at the destination
				if(isMouseOnFriendlySquad() || isMouseOnEnemySquad() || isMouseOnFlag()) Vector.SetColor (selectionLine, Color.red);
				else if(tile==8 ||  tile==9 ||  tile==10)
					Vector.SetColor (selectionLine, new Color(0, 1, 0, 1));
				else if(tile==3) Vector.SetColor (selectionLine, new Color(0, 0, .8f, 1));
				else if(tile==7) Vector.SetColor (selectionLine, new Color(1, 1, 1, 1));
				else  Vector.SetColor (selectionLine, new Color(.5f, 0, 0, 1));
				Vector.DrawLine (selectionLine);
				
			}
		}
			
		if(buttonDown == 9 && inputFirstDown()){   //SELECTING?
			originalPos = Input.GetTouch(0).position;
			selectionLine = new VectorLine("Selection", linePoints, Color.red, null, 4.0f, LineType.Continuous);
			buttonDown=10;
			p=camera.ScreenToWorldPoint (new Vector3(mPosX, mPosY, camera.nearClipPlane));
			groupStartX=p.x;
			groupStartZ=p.z;
		} 
		
		// Highlights are restored before NewGroup builds the group from the final rectangle.
		if(buttonDown==10){  // Actual selecting down
			if(inputDown()){
				Vector.MakeRectInLine (selectionLine, originalPos, Input.GetTouch(0).position);
				Vector.DrawLine (selectionLine);
				
				p=camera.ScreenToWorldPoint (new Vector3(mPosX, mPosY, camera.nearClipPlane));
				groupEndX=p.x;
				groupEndZ=p.z;
				
				HilightSelectedSquads();
			} else {
				Vector.DestroyLine (ref  selectionLine);
				buttonDown=-1;
				
				RestoreSquadColors();
				
				NewGroup();
				Vector3 groupTextPanelPos=groupTextPanel.transform.position;
				groupTextPanelPos.z = - 19;
				groupTextPanel.transform.position=groupTextPanelPos;
				ShowBottomButtons();
			}
		}

		if(iapLoaded==1){
			if(((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).iapTrigger==1){
				listSize = UnityBuiltins.parseInt(storeFile[4]);  //  How many IAPs owned?
				string[] skus = new string[listSize];
				for(i=0;i<listSize;i++) skus[i]=storeFile[8+i*5];  // 5th line always has IAP data.
				((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).numPurchased=0;
				((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).iapTrigger=0;
				((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).GetInventory(skus);
				iapLoaded=2;
			}
		}
		
		// iapLoaded advances 1 to 2 to 3. Each step waits for a fresh iapTrigger of 1.
		if(iapLoaded==2){
			if(((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).iapTrigger==1){
				// Now that you have the license, update availability for campaigns.
				Vector3 storeButtonPos=storeButton.transform.localPosition;
				storeButtonPos.z = - 6.57f;
				storeButton.transform.localPosition=storeButtonPos;
				iapLoaded=3;
				CheckUpdateCampaigns();
			}
		}
		
		if(buttonDown==60){  //  After click on download button, before prompt.  Wait Loop.
			if(((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).eventTrigger==2){
				Alert ("Cannot Connect. Please try later.");
				Vector3 downloadPanelPos=downloadPanel.transform.position;
				downloadPanelPos.x = -126;
				downloadPanel.transform.position=downloadPanelPos;
				downloadText.Text="Downloading campaigns please wait";
				buttonDown=7;
			} else if(((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).eventTrigger==1){ //  Connected and all is well.
			// select the desired IAP, prepare for download.
				buttonDown=61;
				// For storeSelect 1 this is index 13. eventTrigger is cleared first, so the next 1
				// or 2 comes from this purchase.
				j = storeSelect*5 + 8; // The 5th line of each section has the bList#
				((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).eventTrigger=0;
				((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).GooglePurchase(storeFile[j]);
				downloadTimer = 0;
			} else {  //  No activity. Wait 30 second then time out.
				downloadTimer+=Time.deltaTime;
				// With no answer after 30 s, this ends the same way as a failure.
				if(downloadTimer>30){
					Alert ("Cannot Connect. Please try later.");
					Vector3 downloadPanelPos=downloadPanel.transform.position;
					downloadPanelPos.x = -126;
					downloadPanel.transform.position=downloadPanelPos;
					downloadText.Text="Downloading campaigns please wait";
					buttonDown=7;
				}
			}
		}
		
		
		if(buttonDown==61){  // Google is setting up the IAP.  Wait loop.
			if(((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).eventTrigger==2){
			
			
				if(((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).eventMessage.Contains("canceled")) Alert("Order Canceled");
				else Alert("Not able to complete the transaction: Please try later.");
				Vector3 downloadPanelPos=downloadPanel.transform.position;
				downloadPanelPos.x = -126;
				downloadPanel.transform.position=downloadPanelPos;
				downloadText.Text="Downloading campaigns please wait";
				buttonDown=7;
			} else if(((GoogleIABEventListener)(googleScript.GetComponent(typeof(GoogleIABEventListener)))).eventTrigger==1){ //  Connected and all is well.
				Vector3 downloadPanelPos=downloadPanel.transform.position;
				downloadPanelPos.x = -126;
				downloadPanel.transform.position=downloadPanelPos;
				DownloadPurchase();  // Download the campaigns from the server and unzip.
				downloadTimer = 0;
			}
		}
		
		// The simulation runs only when unpaused, with no alert and buttonDown below 1. Join
		// checks run every 0.5 s.
		if(!paused && buttonDown<1 && !alert){
			if(selectedSquad!=-1 && selectedSquad<100){
				joinCheckTimer+=Time.deltaTime;
				if(joinCheckTimer>.5f){
					CanFriendJoin(.8f);
					joinCheckTimer=0;
				}
			}
			UpdateConditions(c);
			UpdateWaterMountain(c);
			UpdateCastles(c);
			CheckForFights(c);
			UpdateFights(c);
			UpdateFlagCheck(c);
			UpdateNextButton(c);
			UpdateHideSquads(c);
			UpdateDeleteMan();
			// PathDelayTimer holds an absolute time; 0 means none is pending.
			if(PathDelayTimer>0 && PathDelayTimer<Time.time){
				deletePathSquares();
				PathDelayTimer=0;
			}
			if(endgame==1) WinGamePanel();
			if(endgame==2) LoseGamePanel();
		}

		if(buttonDown == 12 && inputFirstDown()){  // If you touch a GAME start screen
			Vector3 quotePanelPos=quotePanel.transform.localPosition;
			quotePanelPos.z = 40;  // move it off the screen
			quotePanel.transform.localPosition=quotePanelPos;
			// Sight above 92 clears the fog outright.
			if(playerSight>92) fogScript.RemoveFog ();
			else fogScript.UpdateFog (0);
			buttonDown=-1;
		}
		
		if(buttonDown==8) playedList.ScrollPosition = missionsList.ScrollPosition;  //  Matches the IAP and CAmpaign List
		
		// Once the non-looping win track ends, the looping MusicList[0] takes over.
		if(winMusicIsPlaying!=0 && ! music.isPlaying){ //  Plays win-game music.  NOT Offensive music.
			music.loop = true;
			music.clip = MusicList [0];
			music.Play ();
			winMusicIsPlaying = 0;
		}
		
		if(music.volume != musicVolume){  //music.volume is the current value.  MusicVolume is the setting you want.
		/// This fades back to that value as a timed release.
			musicTimer-=Time.deltaTime;
			// Steps of 0.1 every 0.2 s, clamped to land exactly on the target. Going from 0.3 to
			// 1.0 takes 7 steps, about 1.4 s.
			if(musicTimer<=0){   // 0.1 every .2 seconds;
				if(music.volume<musicVolume){
					music.volume=music.volume+.1f;   //  Increase by .1.
					if(music.volume> musicVolume) music.volume = musicVolume;
				}else {
					music.volume=music.volume-.1f;   //  Decrease by .1.
					if(music.volume< musicVolume) music.volume = musicVolume;
				}
				musicTimer=.2f;
			}
		}
		
		if(paused && inputFirstUp() && buttonDown==-1) PauseButton();// Takes a click on the paused part of screen.
		// Held states step back by 50 on release, so 51 becomes 1.
		if(! inputDown() && buttonDown>40 && buttonDown<60) buttonDown-=50;
		if(buttonDown==99){
			buttonDown=-1;
			loadGame ();
		}
		// Setting 100 delays loadGame by one frame: 100 becomes 99 here, and 99 loads on the next
		// Update.
		if(buttonDown==100)buttonDown--;
		
	}   
	
	//  FOR SELECTING A NEW DESTINATION
	public virtual void  MoveDestination (){
		//  choose a destination that is not too far away
		float  a;  // the distance in X from 
		float  b;
		float  c;
		float  d;
		// Moves p toward the squad by d on the larger axis, and by d times the axis ratio on the
		// other, so the direction is kept. With a 6, b 3 and d 2, x moves 2 and z moves 1. An axis
		// closer than its step snaps to the squad.
		a=p.x - friendlyObject[selectedSquad].transform.position.x;
		b=p.z - friendlyObject[selectedSquad].transform.position.z;
		d=screenRes*camera.orthographicSize/aspectSize[gameAspect];
		if(Mathf.Abs(a) > Mathf.Abs(b)){
			c=d*Mathf.Abs(b/a);
			p.x=Mathf.MoveTowards(p.x, friendlyObject[selectedSquad].transform.position.x, d); 
			p.z=Mathf.MoveTowards(p.z, friendlyObject[selectedSquad].transform.position.z, c); 
		} else {
			c=d*Mathf.Abs(a/b);
			p.x=Mathf.MoveTowards(p.x, friendlyObject[selectedSquad].transform.position.x, c); 
			p.z=Mathf.MoveTowards(p.z, friendlyObject[selectedSquad].transform.position.z, d); 
		} 
	}   //  MoveDestination
}

/*
 * Handles fight bookkeeping, squad grouping, map cleanup and the menu and panel handlers of one
 * game script, all sharing squad arrays in which an index below 100 is a friendly squad and index
 * minus 100 is an enemy squad. Squads are in the same fight when their friendlyFightList or
 * enemyFightList entries hold the same value. FightRatio, the battle counts and StopBattle pick
 * squads by that value and skip deleted slots. friendlySquadGroup uses -1 for ungrouped, 100 for a
 * group leader and any other value for the leader's index, and the grouping methods rewrite these
 * values together so followers never point at a stale leader. Panel handlers show or hide UI by
 * moving panel transforms, set buttonDown to a per-panel code and pair HideBottomButtons with
 * ShowBottomButtons; Alert and NewVersion also set alert and paused, which their OK buttons clear.
 */
using UnityEngine;

public partial class EditorGUIScript : MonoBehaviour {

    /// <summary>
    /// Returns 1 when squad s has the same fight-list value as selectedSquad, else 0, using the
    /// below-100 friendly and 100-plus enemy split for both indices. Only the values are compared,
    /// so two squads that both hold the same not-fighting value also give 1. Nothing is checked
    /// when selectedSquad is -1.
    /// </summary>
    public virtual int IsInSelectedFight(int s)
    {

        if (selectedSquad != -1)
        {
            if (selectedSquad < 100)
            {
                if (s < 100)
                {
                    if (friendlyFightList[s] == friendlyFightList[selectedSquad]) return (1);
                }
                else {
                    if (enemyFightList[s - 100] == friendlyFightList[selectedSquad]) return (1);
                }
            }
            else {
                if (s < 100)
                {
                    if (friendlyFightList[s] == enemyFightList[selectedSquad - 100]) return (1);
                }
                else {
                    if (enemyFightList[s - 100] == enemyFightList[selectedSquad - 100]) return (1);
                }
            }
        }
        return (0);

    }

    public virtual float FightRatio(int n1) {
        //n1 is friendly or enemy for determining meaning of fightcount
        int n;
        int m = 0;
        int k = 0;
        int k2 = 0;
        float f; //a place holder for float multiplying (it seems to need it)
        float m2;
        float n2;
        float g; //multiplier for flags
        // m is the fight id shared by every squad in n1's battle; both loops below collect squads
        // with this id.
        if (n1 < 100) m = friendlyFightList[n1];
        else m = enemyFightList[n1 - 100];

        //whatever m is, calculate fightratio adding 1 to m
        m2 = 0;
        n2 = 0;
        //first do friendly squads
        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0) continue;
            if (friendlyFightList[n] != m) continue;

            //in case of banner standing, double, in case of UnionJack half
            g = 1;
            // A squad's weight is size times condition, times g; a flag of type 4 doubles it and
            // type 5 halves it. With no flag attached, or any other flag type, g stays 1.
            if (friendlySquadFlagAttach[n] != -1)
            {
                if (flagType[friendlySquadFlagAttach[n]] == 4) g = 2;
                if (flagType[friendlySquadFlagAttach[n]] == 5) g = 0.5f;
            }

            f = ((float)friendlySquadSize[n]) * friendlySquadCondition[n];
            m2 = m2 + f*g;
            // k and k2 count raw men with no weighting, for the on-screen totals only.
            k = k + friendlySquadSize[n];

        }

        for (n = 0; n < numEnemySquads; n++)
        {
            if (deletedEnemySquads[n] != 0) continue;
            if (enemyFightList[n] != m) continue;

            g = 1;
            if (enemySquadFlagAttach[n] != -1)
            {
                if (flagType[enemySquadFlagAttach[n]] == 4) g = 2;
                if (flagType[enemySquadFlagAttach[n]] == 5) g = 0.5f;
            }

            f = ((float)enemySquadSize[n]) * enemySquadCondition[n];
            n2 = n2 + f * g;
            k2 = k2 + enemySquadSize[n];

        }
        // The labels are updated only while this battle is the selected squad's battle, so calling
        // this for other fights leaves them untouched.
        if (IsInSelectedFight(n1) != 0)
        {
            friendFightNumber.Text = k.ToString();

            enemyFightNumber.Text = k2.ToString();
        }

        // After the swap, n2 always holds the strength of the side opposite n1, so the ratio is
        // taken from n1's point of view.
        if (n1 > 99)   //could be opposite
        {
            f = n2;
            n2 = m2;
            m2 = f;
        }

        // Example: own strength 100 and opposing strength 300 give 300/400 = 0.75, then 0.75 +
        // (0.5 - 0.75)/2 = 0.625; the second step halves the distance from 0.5, keeping results
        // between 0.25 and 0.75. If both sums are zero the float division gives NaN.
        f = n2 / (n2 + m2);
        f = f + (0.5f - f) / 2;
        return (f);  //if < 0.5, friendly is taking damage
    }

    //return number of squads fighting
    public virtual int numFriendlyInBattle(int b) {

        // Counts living friendly squads whose fight id equals b; numEnemyInBattle does the same
        // over the enemy arrays.
        int n;
        int k = 0;
        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0) continue;
            if (friendlyFightList[n] != b) continue;
  
            k++;

        }

        return (k);
    }

    public virtual int numEnemyInBattle(int b) {

        int n;
        int k = 0;

        for (n = 0; n < numEnemySquads; n++)
        {
            if (deletedEnemySquads[n] != 0) continue;
            if (enemyFightList[n] != b) continue;

            k++;

        }
        return (k);

    }


    //when done with battle, clear all the squads out of battle
    public virtual void StopBattle(int b) {

        // Every living squad on either side whose fight id equals b is passed to RestoreFriend or
        // RestoreEnemy; deleted slots are skipped.
        int n;
        //friendly
        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0) continue;
            if (friendlyFightList[n] != b) continue;

            RestoreFriend(n);

        }
        for (n = 0; n < numEnemySquads; n++)
        {
            if (deletedEnemySquads[n] != 0) continue;
            if (enemyFightList[n] != b) continue;

            RestoreEnemy(n);
        }
    }

    /// <summary>
    /// Destroys the scene objects of a loaded map and zeroes the counters for the next load.
    /// Objects are found by name: "c", "s", "m" and "g" plus an index for corners, sides, flags and
    /// blood, and tiles are named by their bare index.
    /// </summary>
    public virtual void deleteAllSquads() {
        int n;
        introText = string.Empty;
        deletePathSquares();
        //delete corners
        for (n = 0; n < (totalSize * 4); n++) if (cornerData[n] != -1)
            {
                Destroy(GameObject.Find("c" + n));
                cornerData[n] = -1;
            }
        //remove color in case Star moves
        for (n = 0; n < totalSize; n++) if (tileData[n] == 10) GameObject.Find("" + n).renderer.material.color = Color.white;

        //delete sides
        for (n = 0; n < (numSides * 4); n++) Destroy(GameObject.Find("s" + n));
        //delete squads
        for (n = 0; n < numFriendlySquads; n++)
            if (deletedFriendlySquads[n] == 0)
            {
                // Path length is zeroed along with the object so a later squad reusing this slot
                // starts with no path.
                friendlySquadPathSize[n] = 0;
                Destroy(friendlyObject[n]);
            }
        for (n = 0; n < numEnemySquads; n++)
            if (deletedEnemySquads[n] == 0) Destroy(enemyObject[n]);
        //delete moneybags
        for (n = 0; n < numFlags; n++) Destroy(GameObject.Find("m" + n));
        //delete blood
        for (n = 0; n < bloodSize; n++) Destroy(GameObject.Find("g" + n));

        // The counters are reset only after the loops above, because those loops use them as
        // bounds.
        numFriendlySquads = 0;
        numEnemySquads = 0;
        fightCount = 0;
        numFlags = 0;
        numSides = 0;
        bloodSize = 0;
        endgame = -1;
        selectedSquad = -1;
        newSelectedSquad = -1;
        // The map returns to fully fogged, ready for the next load.
        fogScript.FullFog();

    }

    /// <summary>
    /// Removes corner and side objects using numCorners and numSides as bounds, then zeroes both.
    /// </summary>
    public virtual void eraseCorners() {
        int n;
        //delete corners
        for (n = 0; n < numCorners; n++) Destroy(GameObject.Find("c" + n));
        numCorners = 0;

        //delete sides
        for (n = 0; n < numSides; n++) Destroy(GameObject.Find("s" + n));
        numSides = 0;

    }



    /// <summary>
    /// Sets the texture offset of each bridge tile (tileData 5) according to its four neighbours. A
    /// neighbour index that falls off the top or bottom of the map is clamped to the tile itself.
    /// </summary>
    public virtual void fixBridges() {
        int n, v, v2, w, w1;
        float f, f2 = 0;

        for (n = 0; n < totalSize; n++)
        {
            v = n - tilesX;
            if (v < 0) v = n;
            v2 = n + tilesX;
            if (v2 >= totalSize) v2 = n;
            // Left and right neighbours are n-1 and n+1 with no row check, so on a row's first or
            // last tile they read the end tile of the adjacent row.
            w = n - 1;
            if (w < 0) w = n;
            w1 = n + 1;
            if (w1 >= totalSize) w1 = n;

            // The neighbour indices are overwritten with the neighbours' tile types, which is all
            // the tests below need.
            v = tileData[v]; v2 = tileData[v2];
            w1 = tileData[w1]; w = tileData[w];

            f = 0;  //some bridges don't need this
            //vertical
            if (tileData[n] == 5)
            {
                // The checks run in priority order: type 3 left or right, type 3 above or below,
                // then type 4 the same way, then other bridges. Example: a bridge with type 3 to
                // its left gets offset (0.375, 0.875).
                if (w1 == 3 || w == 3)
                {
                    f = 0.375f;
                    f2 = 0.875f;
                }
                else if (v == 3 || v2 == 3)
                {
                    f = 0.375f;
                    f2 = 0.75f;
                }
                else if (w1 == 4 || w == 4)
                {
                    f = 0.25f;
                    f2 = 0.875f;
                }
                else if (v == 4 || v2 == 4)
                {
                    f = 0.25f;
                    f2 = 0.75f;
                }
                else
                {
                    //lord this is funky
                    if (v == 5 || v2 == 5)
                    {
                        if (w1 == 4 || w == 4)
                        {
                            f = 0.25f;
                            f2 = 0.75f;
                        }
                        else
                        {
                            f = 0.375f;
                            f2 = 0.75f;
                        }
                    }
                    else if (w == 5 || w1 == 5)
                    {
                        if (v == 4 || v2 == 4)
                        {
                            f = 0.25f;
                            f2 = 0.5f;
                        }
                        else
                        {
                            f = 0.375f;
                            f2 = 0.5f;
                        }
                    }
                }

                // f stays 0 when no rule matched, and such tiles keep their current texture. f2
                // carries over between tiles but is used only when f was set in the same pass.
                if (f > 0)
                {
                    GameObject.Find("" + n).renderer.material.SetTextureOffset("_MainTex", new Vector2(f, f2));
                }
            }

        }

    }

    /// <summary>
    /// Returns the first friendly squad carrying flag n, else the first enemy squad as index+100,
    /// else -1. Deleted squads are not skipped, so a deleted slot that still holds the flag index
    /// is returned.
    /// </summary>
    public virtual int isFlagAttached(int n) {
        int n2;
        for (n2 = 0; n2 < numFriendlySquads; n2++) if (friendlySquadFlagAttach[n2] == n) return (n2);
        for (n2 = 0; n2 < numEnemySquads; n2++) if (enemySquadFlagAttach[n2] == n) return (n2 + 100);
        return (-1);
    }

    public virtual void LoadButton() {


        HideBottomButtons();

        // missionUnlock is one-based, so 3 loads files[2] straight away and shows the intro
        // without opening the load panel.
        if (missionUnlock != 0) //1 and higher is unlocked mission
        {
            //load mission straight away
            selectedMission = (missionUnlock - 1);
            fileName = files[selectedMission];
            loadGame();
            IntroButton();
        }
        else {

            // person has selected campaign page

            buttonDown = 8;

            // Moving the panel to loadPanelX brings it on screen; LoadCancelButton moves it back.
            loadPanel.transform.position = new Vector3(loadPanelX, loadPanel.transform.position.y, loadPanel.transform.position.z);
            ((UIStateToggleBtn)opponentToggle.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(opponent);
            LoadCampaignInput();
            RefreshMissionList();
            // LoadCampaignInput first reads the directory list's current selection, and this line
            // then re-selects selectedDirectory in that list.
            directoryList.SetSelectedItem(selectedDirectory);
        }

    }

    //different function because it comes after press on directory
    public virtual void LoadCampaignInput() {

        //campaign directory finished  

        selectedDirectory = (int)((IEZDragDrop)directoryList.SelectedItem).Data;

        // loadFiles refills files and the per-mission arrays for the chosen directory, which
        // RefreshMissionList reads next.
        loadFiles();

        RefreshMissionList();
    }


    /// <summary>
    /// Rebuilds two parallel lists, one row per entry in files, with the same row order in each.
    /// missionsList shows the name styled by lock state or skill, and playedList shows the play
    /// state.
    /// </summary>
    public virtual void RefreshMissionList() {

        int n;
        string missionName;
        IUIListObject item;

        missionsList.ClearList(true);
        playedList.ClearList(true);
        for (n = 0; n < files.Length; n++)
        {
            missionName = files[n];
            // Names longer than 22 characters are cut to their first 22.
            if (missionName.Length > 22) missionName = missionName.Substring(0, 22);


            // A locked mission uses the blank style whatever its skill; otherwise skill 0 is
            // green, 1 default and anything higher red.
            if (lockedFiles[n] != 0) item = missionsList.CreateItem(itemObjBlank, missionName);
            else if (missionSkill[n] == 0) item = missionsList.CreateItem(itemObjGreen, missionName);
            else if (missionSkill[n] == 1) item = missionsList.CreateItem(itemObj, missionName);
            else item = missionsList.CreateItem(itemObjRed, missionName);
            // The row keeps its index into files, which LoadMissionInput reads back through the
            // list's SelectedItem.
            item.Data = n;

            // Lock state wins again; otherwise played 0 is blank, 1 played, and any other value
            // won.
            if (lockedFiles[n] != 0) item = playedList.CreateItem(itemObjLocked, string.Empty);
            else if (played[n] == 0) item = playedList.CreateItem(itemObjBlank, string.Empty);
            else if (played[n] == 1) item = playedList.CreateItem(itemObjPlayed, string.Empty);
            else item = playedList.CreateItem(itemObjWon, string.Empty);

        }

    }

    public virtual void LoadMissionInput() {

        selectedMission = (int)((IEZDragDrop)missionsList.SelectedItem).Data;

        // Selecting a locked mission does nothing and leaves the panel open.
        if (lockedFiles[selectedMission] == 0)
        {

            //mission selected, close panel
            fileName = files[(int)((IEZDragDrop)missionsList.SelectedItem).Data];
            // The file name is kept in alertText for later use.
            alertText.Text = fileName;   //for memory
            loadGame();
            LoadCancelButton();
            // If loading raised an alert, the intro is not shown here.
            if (!alert) IntroButton();

        }
    }


    public virtual void LoadCancelButton() {
        buttonDown = -1;

        //bring the panel back so that it doesn't show up on OnGUI
        loadPanel.transform.position = new Vector3(40, loadPanel.transform.position.y, loadPanel.transform.position.z);

        // Only missionsList is cleared; playedList keeps its rows until the next
        // RefreshMissionList.
        missionsList.ClearList(true);

        ShowBottomButtons();

    }


    public virtual void PauseButton() {

        int n;
        int k = 0;
        int m = 0;

        // Toggles pause. On entering pause, ButtonsScript.GameOK runs before the totals and paths
        // are shown.
        if (paused) paused = false;
        else
        {
            paused = true;
            ((ButtonsScript)buttonsScript.GetComponent(typeof(ButtonsScript))).GameOK();
        }

        if (paused)
        {

            for (n = 0; n < numFriendlySquads; n++)
            {
                if (deletedFriendlySquads[n] != 0) continue;

                // Totals are living men per side, shown in both the label and its shadow copy.
                k = k + friendlySquadSize[n];

            }
            for (n = 0; n < numEnemySquads; n++)
            {
                if (deletedEnemySquads[n] != 0) continue;

                m = m + enemySquadSize[n];

            }
            friendNum.Text = friendNumShadow.Text = k.ToString();
            enemyNum.Text = enemyNumShadow.Text = m.ToString();



            ShowAllPaths(); //also used when bringing up squad options ...
            menPanel.transform.position = new Vector3(menPanel.transform.position.x, menPanel.transform.position.y, -9);
            HideBottomButtons();
            // Music is paused, not stopped, so Play below resumes from the same place.
            if (playGameMusic != 0) music.Pause();
        }
        else
        {

            // Leaving pause removes the path markers that ShowAllPaths drew.
            deletePathSquares();
            menPanel.transform.position = new Vector3(menPanel.transform.position.x, menPanel.transform.position.y, -44);

            ShowBottomButtons();
            if (playGameMusic != 0) music.Play();
        }

        // buttonDown ends at 49 whichever way the toggle went.
        buttonDown = 49;

    }


    public virtual void SpeedButton() {

        // Maps the three-state toggle to timeSpeed: state 0 gives 0.5, state 2 gives 0.17, and any
        // other state 1.3.
        if (((UIStateToggleBtn)speedButton.GetComponent(typeof(UIStateToggleBtn))).StateNum == 0) timeSpeed = 0.5f;
        else if (((UIStateToggleBtn)speedButton.GetComponent(typeof(UIStateToggleBtn))).StateNum == 2) timeSpeed = 0.17f;
        else timeSpeed = 1.3f;
    }


    public virtual void IntroButton() {
        ((ButtonsScript)buttonsScript.GetComponent(typeof(ButtonsScript))).GameOK();
        buttonDown = 7;

        introPanel.transform.position = new Vector3(introPanelX, introPanel.transform.position.y, introPanel.transform.position.z);

        HideBottomButtons();
    }
    public virtual void IntroOKButton() {

        buttonDown = 49;
        // The intro panel goes back to the same off-screen x that QuitNoButton uses for the quit
        // panel.
        introPanel.transform.position = new Vector3(-36.47f, introPanel.transform.position.y, introPanel.transform.position.z);
        ShowBottomButtons();

        if (showQuote != 0) ShowQuote();

        //figure out which volume to play
        if (playGameMusic == 0) music.Stop();
        else
        {
            // With game music on, the first clip starts only when playIntroMusic is 0; otherwise
            // the clip already playing continues.
            if (playIntroMusic == 0)
            {
                music.clip = MusicList[0];
                music.Play();
            }
        }
        // musicVolume is set to 0.3 in all three music cases.
        musicVolume = 0.3f;
    }

    //x for quit YES or quit NO overlapping boxes
    //e for end game if player is defeated


    //these are kept in currentversion 31 due to the many panels I built for the game
    public virtual void QuitButton() {

        buttonDown = 2;

        // GameObject.Find must locate an active object named "QuitPanel", otherwise g is null and
        // the next line throws.
        GameObject g = GameObject.Find("QuitPanel");
        g.transform.position = new Vector3(1.185f, g.transform.position.y, g.transform.position.z);

        gamePanel.transform.position = new Vector3(-140f, gamePanel.transform.position.y, gamePanel.transform.position.z);
        // winPanel is moved twice: first its x, then its z, with the new x kept.
        winPanel.transform.position = new Vector3(-101f, winPanel.transform.position.y, winPanel.transform.position.z);
        winPanel.transform.position = new Vector3(winPanel.transform.position.x, winPanel.transform.position.y, 52f);

        g = GameObject.Find("LoseGamePanel");
        g.transform.position = new Vector3(-140f, g.transform.position.y, g.transform.position.z);

        HideBottomButtons();
    }

    public virtual void QuitNoButton() {

        buttonDown = -1;

        GameObject g = GameObject.Find("QuitPanel");
        g.transform.position = new Vector3(-36.47f, g.transform.position.y, g.transform.position.z);

        // quitFrom chooses where the game returns: 0 restores the bottom buttons, any other value
        // hands control to ButtonsScript.NewButton.
        if (quitFrom == 0) ShowBottomButtons();
        else ((ButtonsScript)buttonsScript.GetComponent(typeof(ButtonsScript))).NewButton();
    }

    public virtual void QuitYesButton() {
        Application.Quit();

    }

    //alert!
    public virtual void Alert(string alertS) {

        // Raising an alert also pauses the game; AlertOKButton clears both flags.
        alert = true;
        paused = true;

        //BringAlertPanelOut
        GameObject g = GameObject.Find("AlertPanel");
        g.transform.position = new Vector3(46.8f, g.transform.position.y, g.transform.position.z);

        alertText.Text = alertS;


        HideBottomButtons();
    }


    public virtual void AlertOKButton() {
        // buttonDown 7 is the value IntroButton sets, so an alert closed over the intro keeps that
        // state.
        if (buttonDown != 7) buttonDown = -1;
        alert = false;
        // paused is cleared even if the game was paused before the alert appeared.
        paused = false;

        //BringAlertPanelBack
        GameObject g = GameObject.Find("AlertPanel");
        g.transform.position = new Vector3(94.55f, g.transform.position.y, g.transform.position.z);

        ShowBottomButtons();

    }

    //these notice checks for files stored on disk

    public virtual void DisplayNoticeCheck() {
        // Shows the storeFile[3] notice once for each new notice number. The last number shown is
        // kept in notice.txt.
        int a = 0;
        int n;
        string fileS = null, tempP;

        tempP = string.Empty;
        // When myRuntime is 1 or 2 the file is placed under Application.persistentDataPath;
        // otherwise the bare name is resolved against the working directory.
        if (myRuntime == 1 || myRuntime == 2)
        {
            tempP = Application.persistentDataPath;
            tempP = tempP + "/";
        }

        try
        {
            fileS = tempP + "notice.txt";
            if (System.IO.File.Exists(fileS))
            {
                System.IO.StreamReader file = new System.IO.StreamReader(fileS);
                // A missing, empty or unreadable file leaves a at 0, because the catch below
                // ignores the exception.
                a = int.Parse(file.ReadLine());
                file.Close();
            }
        }
        catch (System.Exception)
        {
        }

        // storeFile[2] is parsed outside the try, so a non-numeric entry throws here. Example:
        // stored 4, entry "5": the notice is shown and 5 is written, so the next call finds them
        // equal and does nothing.
        n = int.Parse(storeFile[2]); //number of next file
        if (n != a)
        {
            noticeText.Text = noticeTextShadow.Text = storeFile[3];

            System.IO.StreamWriter sw = new System.IO.StreamWriter(fileS);
            if (sw != null)
            {
                sw.WriteLine(n.ToString());
                sw.Close();
            }
        }

    }

    /// <summary>
    /// Same stored-number pattern as DisplayNoticeCheck, using version.txt and storeFile[1].
    /// </summary>
    public virtual void NewVersionCheck() {
        int a = 0;
        int n;
        string fileS = null, tempP;

        tempP = string.Empty;
        if (myRuntime == 1 || myRuntime == 2)
        {
            tempP = Application.persistentDataPath;
            tempP = tempP + "/";
        }

        try
        {
            fileS = tempP + "version.txt";
            if (System.IO.File.Exists(fileS))
            {
                System.IO.StreamReader file = new System.IO.StreamReader(fileS);
                a = int.Parse(file.ReadLine());
                file.Close();
            }
        }
        catch (System.Exception)
        {
        }

        n = int.Parse(storeFile[1]); //number of current version
        // The panel appears only when the number differs from the one stored and from
        // currentVersion, and writing it afterwards keeps the same number from being offered
        // twice.
        if (a != n && n != currentVersion)
        {

            NewVersion();

            System.IO.StreamWriter sw = new System.IO.StreamWriter(fileS);
            if (sw != null)
            {
                sw.WriteLine(n.ToString());
                sw.Close();
            }
        }


    }

    public virtual void NewVersion() {

        // Same pause and alert pairing as Alert, cleared by NewVersionOKButton.
        alert = true;
        paused = true;

        //BringNewVersionPanelOut
        GameObject g = GameObject.Find("NewVersionPanel");
        g.transform.position = new Vector3(46.8f, g.transform.position.y, g.transform.position.z);


        HideBottomButtons();
    }


    public virtual void NewVersionOKButton() {
        if (buttonDown != 7) buttonDown = -1;
        alert = false;
        paused = false;

        //BringNewVersionPanelBack
        GameObject g = GameObject.Find("NewVersionPanel");
        g.transform.position = new Vector3(94.55f, g.transform.position.y, g.transform.position.z);

        ShowBottomButtons();

    }


    public virtual void MoveButton() {
        // Presses are ignored until tapTimer reaches 0.5.
        if (tapTimer >= 0.5f)
        {
            buttonDown = 51;
            SelectedSquadOKButton();
            HideBottomButtons();
            // Setting local z to 0 brings the move text panel forward.
            moveTextPanel.transform.localPosition = new Vector3(moveTextPanel.transform.localPosition.x, moveTextPanel.transform.localPosition.y, 0);
            lastDown = currentDown = false;  //because messes it up when book loads


        }

    }

    /// <summary>
    /// Groups the living, non-fighting friendly squads inside the rectangle between groupStart and
    /// groupEnd. The first pass counts them, and nothing changes unless at least two qualify.
    /// </summary>
    public virtual void NewGroup() {
        int i;
        int n = 0;
        int n1 = -1;

        for (i = 0; i < numFriendlySquads; i++)
        {
            if (deletedFriendlySquads[i] != 0) continue;
            if (IsSquadFighting(i) != -1) continue;

            if (IsBetween(friendlySquadX[i], groupStartX, groupEndX) && IsBetween(friendlySquadZ[i], groupStartZ, groupEndZ))
                n++;

        }

        if (n > 1)
        {
            for (i = 0; i < numFriendlySquads; i++)
            {
                if (deletedFriendlySquads[i] != 0) continue;
                if (IsSquadFighting(i) != -1) continue;

                if (IsBetween(friendlySquadX[i], groupStartX, groupEndX) && IsBetween(friendlySquadZ[i], groupStartZ, groupEndZ))
                {
                    // A squad that already leads a group hands that group to another member first,
                    // so its old followers do not point at a squad that is now in the new group.
                    if (friendlySquadGroup[i] == 100) MakeOtherGroupLeader(i);

                    friendlyObject[i].renderer.material.SetTextureOffset("_MainTex", new Vector2(friendU[0], friendV[0]));
                    // Every member's path and speed are reset so the group starts from a stopped,
                    // walking state.
                    friendlySquadPathPosition[i] = -1; // in case already had a path, need to stop it
                    friendlySquadPathSize[i] = 0;
                    friendlySquadSpeed[i] = 0;  //default is walking
                    // The first qualifying squad in index order becomes leader (100), and each
                    // later one stores the leader's index. Example: squads 2, 5 and 7 inside the
                    // box give 2 = 100, 5 = 2 and 7 = 2.
                    if (n1 == -1)
                    {
                        friendlySquadGroup[i] = 100;
                        n1 = i;

                    }
                    else friendlySquadGroup[i] = n1;
                }

            }
        }

    }

    //in order to see the squads re: the plane being moved by x an y
    public virtual void HilightSelectedSquads() {
        // Fighting squads are skipped, so their colour is not touched here.
        int n;

        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0) continue;
            if (IsSquadFighting(n) != -1) continue;

            friendlyObject[n].renderer.material.color = Color.white;
            if (IsBetween(friendlySquadX[n], groupStartX, groupEndX) && IsBetween(friendlySquadZ[n], groupStartZ, groupEndZ))
                friendlyObject[n].renderer.material.color = Color.yellow;
        }
    }

    /// <summary>
    /// Whites every living friendly squad, then yellows selectedSquad, which must be a valid
    /// friendly index at this point.
    /// </summary>
    public virtual void RestoreSquadColors() {
        int n;
        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0) continue;

            friendlyObject[n].renderer.material.color = Color.white;

        }
        //if group grab selected squad first
        friendlyObject[selectedSquad].renderer.material.color = Color.yellow;

        CanFriendJoin(0.8f);

    }

    //if a is between b and c or = to b or c then return true
    public virtual bool IsBetween(float a, float b, float c) {
        // Swapping the bounds lets callers pass the rectangle corners in either order; both ends
        // are inclusive. Example: IsBetween(3, 5, 1) becomes the range 1 to 5 and returns true.
        float d;
        if (c < b)
        {
            d = c;
            c = b;
            b = d;
        }
        if (a < b || a > c) return (false);
        return (true);
    }

    public virtual void GroupButton() {
        if (tapTimer >= 0.5f)
        {
            // buttonDown is -1 while SelectedSquadOKButton runs and is set to 59 only after it
            // returns.
            buttonDown = -1;
            SelectedSquadOKButton();
            //note that panel has to be small for this (big ones crash the computer)
            buttonDown = 59;
            HideBottomButtons();
            groupTextPanel.transform.localPosition = new Vector3(groupTextPanel.transform.localPosition.x, groupTextPanel.transform.localPosition.y, 0);
            lastDown = currentDown = false;  //because messes it up when book loads
        }

    }

    public virtual void UnGroupButton() {
        int n;
        int v;

        if (tapTimer >= 0.5f)
        {

            // v is the leader's index whether the selected squad is the leader (100) or a
            // follower.
            if (friendlySquadGroup[selectedSquad] == 100) v = selectedSquad;
            else v = friendlySquadGroup[selectedSquad];  //finds leader
            for (n = 0; n < numFriendlySquads; n++)
            {
                if (deletedFriendlySquads[n] != 0) continue;

                // The leader and every squad pointing at it are reset to ungrouped, with path and
                // speed cleared.
                if (friendlySquadGroup[n] == v || n == v)
                {

                    friendlySquadGroup[n] = -1;
                    friendlyObject[n].renderer.material.SetTextureOffset("_MainTex", new Vector2(friendU[0], friendV[0]));
                    friendlySquadPathPosition[n] = -1; // in case already had a path, need to stop it
                    friendlySquadPathSize[n] = 0;
                    friendlySquadSpeed[n] = 0;
                }
            }
            buttonDown = 49;
            SelectedSquadOKButton();
        }


    }

    //special in case grouped together and selected squad deleted or ungrouped
    //this function makes another squad in the group the leader in case of one deleted
    public virtual void MakeOtherGroupLeader(int s) {
        // Hands the group led by s to its first living follower in index order. The new leader is
        // marked 100 and the remaining followers are repointed to it.
        int n;
        int n1 = -1;
        int n2 = 0;

        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0 || n == s) continue;

            if (n1 == -1)
            {
                if (friendlySquadGroup[n] == s)
                {
                    friendlySquadGroup[n] = 100;  //make set as non grouped in case have to assign new leader
                    n1 = n;
                }

            }
            else
            {
                if (friendlySquadGroup[n] == s)
                {
                    // Example: followers 3, 5 and 7 of s give 3 = 100, 5 = 3 and 7 = 3, with n2 =
                    // 2.
                    friendlySquadGroup[n] = n1;
                    n2++;
                }

            }
        }
        // If s had only one follower, that follower becomes ungrouped instead of leading a group
        // of one.
        if (n2 == 0 && n1 != -1) friendlySquadGroup[n1] = -1;
    }

    //special in case grouped together and selected squad deleted or ungrouped
    // if only one on a group after deletion if in a group
    public virtual void CheckLastGroupFollower(int s) {
        // Dissolves s's group when fewer than three living members, leader included, remain.
        int n;
        int n1;
        int n2 = 0;

        if (friendlySquadGroup[s] == -1) return; //it's not in a group
        n1 = friendlySquadGroup[s];
        // n1 is the leader's index; s counts toward n2 unless it is already marked deleted.
        if (n1 == 100) n1 = s;  //but could be itself as leader also

        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0) continue;

            if (friendlySquadGroup[n] == n1 || n == n1)
                n2++;
        }
        // Example: a leader with one living follower gives n2 = 2, so both are set to -1.
        if (n2 < 3)   //special case if attacking squad last kills another group member
        {
            for (n = 0; n < numFriendlySquads; n++)
            {
                if (deletedFriendlySquads[n] != 0) continue;
                if (friendlySquadGroup[n] == n1 || n == n1)
                    friendlySquadGroup[n] = -1;
            }
        }
    }

    /// <summary>
    /// Repoints every living follower of s to s1. The group entries of s and s1 themselves are not
    /// changed.
    /// </summary>
    public virtual void NewGroupLeader(int s, int s1) {
        int n;

        for (n = 0; n < numFriendlySquads; n++)
        {
            if (deletedFriendlySquads[n] != 0) continue;

            if (friendlySquadGroup[n] == s) friendlySquadGroup[n] = s1;
        }

    }

    //toggle for blindies getting last bit ziggzag ahead of player 
    public virtual void SquadMarchButtonStone() {
        int n;

        //set speed button to match
        n = ((UIStateToggleBtn)squadSpeedStoneButton.GetComponent(typeof(UIStateToggleBtn))).StateNum;

        ((UIStateToggleBtn)squadSpeedButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(n);

        SquadMarchButton();
    }

    //toggle for walk/run/force march orders, info comes from squadSpeedButton
    public virtual void SquadMarchButton() {

        int n;
        int n2;
        int n3;

        if (tapTimer >= 0.5f)
        {
            // n3 is the toggle state used as the speed: 0 walk, 1 run, 2 force march.
            n3 = ((UIStateToggleBtn)squadSpeedButton.GetComponent(typeof(UIStateToggleBtn))).StateNum;

            //set button level for stone to reflect unit
            ((UIStateToggleBtn)squadSpeedStoneButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(n3);

            if (friendlySquadGroup[selectedSquad] == -1)
            {
                ChangeSquadSpeed(selectedSquad, n3);

                // When force march was asked for but ChangeSquadSpeed lowered it to 1, the squad
                // drops to walking and both toggles are reset to 0. Example: condition 8 with
                // state 2 gives 1, then 0.
                if (n3 == 2 && friendlySquadSpeed[selectedSquad] == 1)  //special for disallowing some squads from forcing march
                {
                    friendlySquadSpeed[selectedSquad] = 0;

                    ((UIStateToggleBtn)squadSpeedButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(0);
                    ((UIStateToggleBtn)squadSpeedStoneButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(0);

                }

                SetSquadMarchIcon(selectedSquad, 1);

            }
            else
            {
                // For a group, n2 is the leader's index.
                n2 = friendlySquadGroup[selectedSquad];
                if (n2 == 100) n2 = selectedSquad; //leader
                // The leader and each follower change speed only while not in a fight (fight id
                // -1); squads in battle keep their speed.
                if (friendlyFightList[n2] == -1) ChangeSquadSpeed(n2, n3);  //again in case leader is forced and other cannot
                for (n = 0; n < numFriendlySquads; n++)
                {
                    if (deletedFriendlySquads[n] != 0) continue;

                    if (friendlySquadGroup[n] == n2 && friendlyFightList[n] == -1)
                    {
                        ChangeSquadSpeed(n, n3);
                    }

                }

            }
        }

    }

    /// <summary>
    /// Sets the speed of a friendly (below 100) or enemy (100 and above) squad. A request for 2
    /// becomes 1 when condition is 10 or less.
    /// </summary>
    public virtual void ChangeSquadSpeed(int s, int speed) {

        if (s < 100)
        {
            friendlySquadSpeed[s] = speed;
            if (friendlySquadSpeed[s] == 2 && friendlySquadCondition[s] <= 10)
                friendlySquadSpeed[s] = 1; //some units cannot forcemarch

            SetSquadMarchIcon(s, 1);

        }
        else
        {
            s = s - 100;
            enemySquadSpeed[s] = speed;
            if (enemySquadSpeed[s] == 2 && enemySquadCondition[s] <= 10)
                enemySquadSpeed[s] = 1; //some units cannot forcemarch

            // s was reduced by 100 above, so it is restored to the combined index before the icon
            // call.
            SetSquadMarchIcon(s + 100, 1);

        }
    }



}

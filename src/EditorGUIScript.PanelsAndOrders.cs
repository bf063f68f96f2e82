/*
 * Runs the game's panels, squad buttons and store for the GUI script. Panels are shown or hidden
 * by moving their transforms to fixed x or z values, and the shown state is recorded in
 * buttonDown. Squad code uses one index space: below 100 is a friendly squad, 100 and above is
 * enemy squad index minus 100. The opponent setting is kept in a one-line file, and StoreDownload
 * is polled over several frames to fill storeFile, which CheckUpdateCampaigns and the campaign
 * stepping then read.
 */
using System;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

public partial class EditorGUIScript : MonoBehaviour {

    //
    // TOUCH STATES
    //

    public virtual bool inputDown() {
        // A press counts only while fewer than two fingers touch, so a two-finger gesture is not
        // taken as a tap.
        return currentDown && Input.touchCount < 2;
    }

    /// <summary>
    /// True only on the frame where currentDown turns on while lastDown is still off; this relies
    /// on lastDown holding the previous frame's state.
    /// </summary>
    public virtual bool inputFirstDown() {
        return currentDown && !lastDown;
    }

    public virtual bool inputFirstUp() {
        return !currentDown && lastDown;
    }

    //
    // PANELS
    //

    public virtual void ShowBottomButtons() {
        // Shows the bar by setting z to its shown depth; HideBottomButtons moves the same bar to z
        // -40.
        bottomPanel.transform.position = new Vector3(bottomPanel.transform.position.x, bottomPanel.transform.position.y, -16.14154f);
    }

    public virtual void HideBottomButtons() {
        bottomPanel.transform.position = new Vector3(bottomPanel.transform.position.x, bottomPanel.transform.position.y, -40);
    }

    public virtual void ShowRightButtons() {
        // The shown x depends on gameAspect, so aspectRButtonX needs an entry for every aspect
        // index in use.
        rightPanel.transform.position = new Vector3(aspectRButtonX[gameAspect], rightPanel.transform.position.y, rightPanel.transform.position.z);
        ShowSquadSize();
    }

    public virtual void HideRightButtons() {
        rightPanel.transform.position = new Vector3(40, rightPanel.transform.position.y, rightPanel.transform.position.z);
        // The squad size readout is refreshed whether the right panel is shown or hidden.
        ShowSquadSize();
    }

    // the size and condition of the selected squad, friendly or enemy
    public virtual void ShowSquadSize() {
        // All three readouts get the same local z, so they move as one group.
        float buttonZ = 1.126f;
        squadSizeText.transform.localPosition = new Vector3(squadSizeText.transform.localPosition.x, squadSizeText.transform.localPosition.y, buttonZ);
        squadSizeNumber.transform.localPosition = new Vector3(squadSizeNumber.transform.localPosition.x, squadSizeNumber.transform.localPosition.y, buttonZ);
        squadConditionBar.transform.localPosition = new Vector3(squadConditionBar.transform.localPosition.x, squadConditionBar.transform.localPosition.y, buttonZ);
    }

    // the men of both sides of the selected squad's fight
    public virtual void ShowFightPanel(int friend, int enemy) {
        fightPanel.transform.position = new Vector3(fightPanel.transform.position.x, fightPanel.transform.position.y, fightPanelZ);
        // The ratio is computed for selectedSquad.
        FightRatio(selectedSquad);
    }

    public virtual void HideFightPanel() {
        fightPanel.transform.position = new Vector3(fightPanel.transform.position.x, fightPanel.transform.position.y, -40);
    }

    // closes the squad orders panel that SetupSquad opened
    public virtual void SelectedSquadOKButton() {
        GameObject g = GameObject.Find("SelectedSquadPanel");
        // Hides the panel by moving it to x 40 and brings the bottom bar back.
        g.transform.position = new Vector3(40, g.transform.position.y, g.transform.position.z);
        ShowBottomButtons();
        // Only state 4 becomes 49; any other buttonDown value is left as it is.
        if (buttonDown == 4) buttonDown = 49;
    }

    public virtual void PlayGameButton() {
        // The title panel's z is kept in titlePanelZ before the panel is moved to -40.
        titlePanelZ = titlePanel.transform.position.z;
        titlePanel.transform.position = new Vector3(titlePanel.transform.position.x, titlePanel.transform.position.y, -40);
        centerPanel.transform.position = new Vector3(centerPanel.transform.position.x, centerPanel.transform.position.y, -40);
        LoadButton();
    }

    public virtual void ShowQuote() {
        // Random.value can return 1.0, which gives an index equal to quotes.Length; the modulo
        // maps it to 0, e.g. with 5 quotes 1.0 gives 5 % 5 = 0. The shadow text gets the same
        // quote.
        quoteText.Text = shadowText.Text = quotes[(int)(UnityEngine.Random.value * quotes.Length) % quotes.Length];
        quotePanel.transform.localPosition = new Vector3(quotePanel.transform.localPosition.x, quotePanel.transform.localPosition.y, 0);
        buttonDown = 12;
    }

    public virtual void WinGamePanel() {
        // buttonDown 3 marks the win panel as open.
        buttonDown = 3;
        winPanel.transform.position = new Vector3(1, winPanel.transform.position.y, winPanel.transform.position.z);
        HideBottomButtons();
        // Mission state 2 is written to disk at once with SavePlayedList.
        played[selectedMission] = 2;
        SavePlayedList();
        // Win music plays once, without looping, and only when game music is enabled;
        // winMusicIsPlaying records that it started.
        if (playGameMusic != 0)
        {
            music.loop = false;
            music.clip = MusicList[1];
            music.Play();
            winMusicIsPlaying = 1;
        }
    }

    public virtual void LoseGamePanel() {
        // buttonDown 5 marks the lose panel as open; the panel is found by name, so a scene object
        // named LoseGamePanel must exist.
        buttonDown = 5;
        GameObject g = GameObject.Find("LoseGamePanel");
        g.transform.position = new Vector3(1, g.transform.position.y, g.transform.position.z);
        HideBottomButtons();
    }

    //
    // SQUADS
    //

    // two squads, friendly or enemy, within dist of each other
    public virtual bool IsNearSquad(int a, int b, float dist) {
        float x;
        float z;

        // Resolves a's position from the friendly or enemy arrays by the 100 split.
        if (a < 100)
        {
            x = friendlySquadX[a];
            z = friendlySquadZ[a];
        }
        else {
            x = enemySquadX[a - 100];
            z = enemySquadZ[a - 100];
        }
        // Subtracts b's position, leaving the offset between the two squads.
        if (b < 100)
        {
            x -= friendlySquadX[b];
            z -= friendlySquadZ[b];
        }
        else {
            x -= enemySquadX[b - 100];
            z -= enemySquadZ[b - 100];
        }
        // Compares squared lengths to avoid a square root; the test is strict. Example: offset
        // (0.3, 0.4) gives 0.25, and with dist 0.6 that is below 0.36, so they are near.
        return x * x + z * z < dist * dist;
    }

    // shows or hides an enemy squad by what a friendly squad can see of it
    public virtual void HideSquad(int x) {
        // The result of IsFriendlySquadInRange is not used here.
        IsFriendlySquadInRange(0, x);
        // The y height is 0.03 + (8 - z) / 16 plus enemySquadVisible[x]; at z 0 the base height is
        // 0.53. SplitButton places new squads with the same base height.
        enemyObject[x].transform.position = new Vector3(enemySquadX[x], 0.03f + ((8 - enemySquadZ[x]) / 16) + enemySquadVisible[x], enemySquadZ[x]);
    }

    public virtual void DrawBlood(int fallen, int other) {
        GameObject blood;
        int n;

        // Picks one of 12 blood textures; the modulo maps Random.value 1.0 back to 0.
        n = (int)(UnityEngine.Random.value * 12) % 12;
        blood = (GameObject)Instantiate(flagPrefab);
        // Each mark gets a unique name from the running bloodSize counter.
        blood.name = "g" + bloodSize;
        bloodSize++;
        if (fallen < 100)
            blood.transform.position = new Vector3(friendlySquadX[fallen], 0.015f, friendlySquadZ[fallen]);
        else
            blood.transform.position = new Vector3(enemySquadX[fallen - 100], 0.015f, enemySquadZ[fallen - 100]);
        // The mark uses the shared pieces material with its offset set to one cell of the texture
        // sheet.
        blood.renderer.material = pieces;
        blood.renderer.material.SetTextureOffset("_MainTex", new Vector2(bloodU[n], bloodV[n]));
    }

    // shows the next button while another squad stands too close to the selected one to be tapped
    public virtual int IsSquadNear() {
        int n;
        int k;
        int found = -1;
        float dist;

        if (selectedSquad != -1)
        {
            // The tap radius scales with screen resolution and camera zoom, divided by the size
            // for the current aspect.
            dist = 0.12f * screenRes * camera.orthographicSize / aspectSize[gameAspect];
            // Scans the other indices cyclically, starting just after the selected one, and stops
            // at the first near squad; repeated NextButton calls therefore move on through nearby
            // squads in index order.
            for (n = 1; n < maxNumSquads * 2 && found == -1; n++)
            {
                k = (selectedSquad + n) % (maxNumSquads * 2);
                if (k < 100)
                {
                    // Empty or deleted friendly slots are skipped.
                    if (k >= numFriendlySquads || deletedFriendlySquads[k] != 0) continue;
                }
                else {
                    // Enemy squads are skipped when unused, deleted or when enemySquadVisible is
                    // nonzero.
                    if (k - 100 >= numEnemySquads || deletedEnemySquads[k - 100] != 0 || enemySquadVisible[k - 100] != 0) continue;
                }
                if (IsNearSquad(k, selectedSquad, dist)) found = k;
            }
        }
        // The next button is moved to z -19 when no squad is near and to z 1.126 when one is
        // found.
        if (found == -1) nextButton.transform.localPosition = new Vector3(nextButton.transform.localPosition.x, nextButton.transform.localPosition.y, -19);
        else nextButton.transform.localPosition = new Vector3(nextButton.transform.localPosition.x, nextButton.transform.localPosition.y, 1.126f);
        return found;
    }

    public virtual void NextButton() {
        newSelectedSquad = IsSquadNear();
        if (newSelectedSquad != -1) SelectNewSquad();
    }

    // half of the selected squad's men make a new squad beside it
    public virtual void SplitButton() {
        int i;
        int j;
        int n;
        float x = 0;
        float z = 0;
        float squadScale;
        GameObject squadObject;

        // A tap shorter than half a second does nothing.
        if (tapTimer >= 0.5f)
        {
            n = selectedSquad;
            // Tries up to 8 offsets and keeps the first one that GetTileLocation accepts; if none
            // is accepted, x and z stay at the last offset tried.
            for (i = 0; i < 8; i++)
            {
                x = friendlySquadX[n] + splitX[i];
                z = friendlySquadZ[n] + splitZ[i];
                if (GetTileLocation(x, z) != -1) break;
            }

            // The new squad takes the next free slot at the end of the friendly list.
            j = numFriendlySquads;
            numFriendlySquads++;
            friendlySquadX[j] = x;
            friendlySquadZ[j] = z;
            // Integer division gives the new squad the smaller half. Example: 7 men leave 4 in the
            // old squad and 3 in the new one, and 1 man leaves 0 in the new squad.
            friendlySquadSize[j] = friendlySquadSize[n] / 2;
            friendlySquadSize[n] -= friendlySquadSize[j];
            friendlySquadCondition[j] = friendlySquadCondition[n];
            // The new squad starts with no flag, group, speed, path, fight or delete timer, and
            // copies the old squad's condition.
            friendlySquadFlagAttach[j] = -1;
            deletedFriendlySquads[j] = 0;
            friendlySquadGroup[j] = -1;
            friendlySquadSpeed[j] = 0;
            friendlySquadPathPosition[j] = -1;
            friendlyDeleteManTimer[j] = 0;
            friendlyFightList[j] = -1;

            squadObject = (GameObject)Instantiate(squadPrefab);
            friendlyObject[j] = squadObject;
            squadObject.name = "f" + j;
            squadObject.transform.position = new Vector3(x, 0.03f + (8 - z) / 16, z);
            // Marker width grows 2.5% per man, so 4 men give a scale of (100 + 10) / 100 = 1.1.
            squadScale = (100 + friendlySquadSize[j] * 2.5f) / 100;
            squadObject.transform.localScale = new Vector3(squadScale, 1, squadScale);
            squadObject.renderer.material = pieces;
            squadObject.renderer.material.SetTextureScale("_MainTex", new Vector2(1.25f, 1.25f));
            squadObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(friendU[0], friendV[0]));

            // The old squad's marker is rescaled for its smaller size.
            squadScale = (100 + friendlySquadSize[n] * 2.5f) / 100;
            friendlyObject[n].transform.localScale = new Vector3(squadScale, 1, squadScale);
            sizeText.Text = friendlySquadSize[n].ToString();
            SelectedSquadOKButton();
        }
    }

    // the men of the squad beside it join the selected squad, up to 25
    public virtual void JoinButton() {
        int n;
        float squadScale;

        if (tapTimer >= 0.5f)
        {
            // Moves only as many men as fit below 25 and no more than the other squad has.
            // Example: 20 and 8 move 5, leaving 25 and 3.
            n = 25 - friendlySquadSize[selectedSquad];
            if (n > friendlySquadSize[joinSquad]) n = friendlySquadSize[joinSquad];
            friendlySquadSize[selectedSquad] += n;
            friendlySquadSize[joinSquad] -= n;

            squadScale = (100 + friendlySquadSize[selectedSquad] * 2.5f) / 100;
            friendlyObject[selectedSquad].transform.localScale = new Vector3(squadScale, 1, squadScale);
            sizeText.Text = friendlySquadSize[selectedSquad].ToString();
            // A squad emptied by the join is deleted instead of being rescaled.
            if (friendlySquadSize[joinSquad] == 0) DeleteSquad(joinSquad);
            else {
                squadScale = (100 + friendlySquadSize[joinSquad] * 2.5f) / 100;
                friendlyObject[joinSquad].transform.localScale = new Vector3(squadScale, 1, squadScale);
            }
            SelectedSquadOKButton();
        }
    }

    //
    // OPPONENT, KEPT BESIDE THE SETTINGS
    //

    public virtual void ReadOpponent() {
        string path;

        path = string.Empty;
        // Runtimes 1 and 2 keep the file under persistentDataPath; other runtimes use a path
        // relative to the working directory.
        if (myRuntime == 1 || myRuntime == 2)
        {
            path = Application.persistentDataPath;
            path += "/";
        }
        // Only the first line is read; if opening, reading or parsing throws, the exception is
        // dropped and opponent is not assigned.
        try
        {
            using StreamReader streamReader = new StreamReader(path + "opponent.txt");
            opponent = UnityBuiltins.parseInt(streamReader.ReadLine());
            streamReader.Close();
        }
        catch (Exception)
        {
        }
    }

    public virtual void WriteOpponent() {
        string path;

        path = string.Empty;
        // Uses the same path choice as ReadOpponent, so both methods address the same file.
        if (myRuntime == 1 || myRuntime == 2)
        {
            path = Application.persistentDataPath;
            path += "/";
        }
        try
        {
            // Overwrites the file with the value on one line; any exception is dropped.
            StreamWriter streamWriter = new StreamWriter(path + "opponent.txt");
            streamWriter.WriteLine(opponent.ToString());
            streamWriter.Close();
        }
        catch (Exception)
        {
        }
    }

    //
    // STORE
    //

    // fetches the store file over a few frames: downloadStore -1 starts, 0 waits, 1 is done
    public virtual void StoreDownload() {
        int n;
        string[] lines;

        // Each call moves the state on by at most one step, so the method must be called again on
        // later frames until downloadStore reaches 1.
        if (downloadStore == -1)
        {
            download = new WWW("http://campaigns.example/start/store.txt");
            downloadStore = 0;
        }
        else if (downloadStore == 0 && download.isDone)
        {
            // The state becomes 1 even after an error, so a failed download is not retried here.
            downloadStore = 1;
            if (download.error == null)
            {
                // Splits on newline and trims each line, which also strips a trailing carriage
                // return; lines beyond storeFile.Length are ignored.
                lines = download.text.Split("\n"[0]);
                for (n = 0; n < lines.Length && n < storeFile.Length; n++) storeFile[n] = lines[n].Trim();
                DisplayNoticeCheck();
                NewVersionCheck();
                // iapLoaded is set only after a successful download, once the notice and version
                // checks have run.
                iapLoaded = 1;
            }
            download.Dispose();
        }
    }

    // the campaigns already bought are updated, not bought again
    public virtual void CheckUpdateCampaigns() {
        int i;
        GoogleIABEventListener billing = (GoogleIABEventListener)googleScript.GetComponent(typeof(GoogleIABEventListener));

        numCampaignsAvailable = UnityBuiltins.parseInt(storeFile[4]);
        for (i = 0; i < numCampaignsAvailable; i++)
        {
            campaignsBought[i] = billing.IsOwned(storeFile[8 + i * 5]) ? 1 : 0;
            // campaignsUpdate starts equal to the owned flags.
            campaignsUpdate[i] = campaignsBought[i];
        }
    }

    // the nearest campaign at or before n, -1 if none
    public virtual int FindLastCampaign(int n) {
        // Clamps n down to the last campaign. With 3 campaigns, n 5 gives 2 and n -1 gives -1;
        // with none, every n gives -1.
        if (n >= numCampaignsAvailable) n = numCampaignsAvailable - 1;
        if (n < 0) return -1;
        return n;
    }

    public virtual int IsLastCampaign(int n) {
        return FindLastCampaign(n) == -1 ? 0 : 1;
    }

    public virtual int IsNextCampaign(int n) {
        return n < numCampaignsAvailable ? 1 : 0;
    }

    public virtual void StoreOK() {
        storePanel.transform.position = new Vector3(400, storePanel.transform.position.y, storePanel.transform.position.z);
    }

    public virtual void StoreButton() {
        CheckUpdateCampaigns();
        storePanel.transform.position = new Vector3(1, storePanel.transform.position.y, storePanel.transform.position.z);
        storeNextButton.transform.localPosition = new Vector3(storeNextButton.transform.localPosition.x, storeNextButton.transform.localPosition.y, -40);
        storeSelect = 1;
        // Ownership is refreshed before the panel is shown, and the next button is hidden until
        // StoreNext runs.
        StoreLast();  // steps back to the first campaign
    }

    public virtual void StoreNext() {
        // Adding 2 and then stepping back one in StoreLast advances the selection by one.
        storeSelect += 2;
        StoreLast();  // steps back one, to the campaign after the one shown
        // The next button is hidden once storeSelect + 1 is not below numCampaignsAvailable; the
        // last button is always shown at z -8.11.
        if (IsNextCampaign(storeSelect + 1) == 0) {
            storeNextButton.transform.localPosition = new Vector3(storeNextButton.transform.localPosition.x, storeNextButton.transform.localPosition.y, -40);
        }
        storeLastButton.transform.localPosition = new Vector3(storeLastButton.transform.localPosition.x, storeLastButton.transform.localPosition.y, -8.11f);
    }

}

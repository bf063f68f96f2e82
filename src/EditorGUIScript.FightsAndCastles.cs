/*
 * Runs the timed battle systems for the board: detecting and joining fights, resolving hits,
 * changing squad condition and siege state, terrain losses, castle recruiting and removing men.
 * Squads are addressed by one int: friendly squad i is i, enemy squad i is i + 100, and
 * selectedSquad uses the same encoding. Each Update method adds Time.deltaTime scaled by ts to its
 * own timer and runs at most one tick per call once the timer passes its threshold, keeping the
 * remainder. CheckForFights links squads through shared fight ids and sets a start delay that
 * UpdateConditions counts down and UpdateFights waits on before any man is lost.
 */
using UnityEngine;

public partial class EditorGUIScript : MonoBehaviour
{
    /// <summary>
    /// Pairs squads into fights once per second of scaled time, first scanning friendly squads and
    /// then enemy squads, so either side entering contact can start or join a fight.
    /// </summary>
    public virtual void CheckForFights(float ts)
    {
        int i;
        int j;
        int tileReturn;
        int tileReturnType;
        // With ts = 2 and a deltaTime of 0.02, the timer grows by 0.04 per frame, so a check runs
        // roughly every 26 frames; subtracting 1 rather than zeroing keeps the overshoot.
        this.fightCheckTimer += Time.deltaTime * ts;
        if (this.fightCheckTimer > 1)
        {
            // Loop through all the squads on the board
            // Check if squad is in a foot square
            // Match the foot square to the picture
            // Match the list id to the squad
            i = 0;
            while (i < this.numFriendlySquads)
            {

                // A positive deleted flag marks a removed squad slot; slots are not compacted, so
                // every loop here skips them by hand.
                if (this.deletedFriendlySquads[i] > 0)
                {
                    i++;
                    continue;
                }
                //if both friendly and enemy squads are not on a fight, check for one
                if (this.friendlyFightList[i] == -1)
                {
                    // On a tile of type 10 contact means sharing the exact square, while elsewhere
                    // any enemy within 0.9 counts, so squads on such a tile only fight an enemy
                    // that has moved onto it.
                    tileReturn = (int)GetTileUnderSquad(i); //grab the tile coordinates
                    tileReturnType = this.tileData[tileReturn];

                    if (tileReturnType == 10)
                        j = IsEnemySquadInSquare(tileReturn);
                    else
                        j = IsEnemySquadInRange(0.9f, i);

		    // when two squadrons enters the same tile
                    if (j != -1)
                    {
                        //is enemy in a fight, if so just add the friendly to the fight. 
                        if (this.enemyFightList[j] != -1)
                        {
                            //the enemy is in a fight and the friendly is added in
                            this.friendlyFightList[i] = this.enemyFightList[j];

                            // The speed before the fight is kept in friendlySquadOldSpeed so
                            // RestoreFriend can give it back to an ungrouped squad when the fight
                            // ends.
                            this.friendlySquadOldSpeed[i] = this.friendlySquadSpeed[i];
                            this.friendlySquadSpeed[i] = 0;
                            // A nonzero IsInSelectedFight result makes FightRatio run now for the
                            // squad that has just joined.
                            if (IsInSelectedFight(i) != 0)
                                FightRatio(i);

                            // When the joining squad is the selected one and buttonDown is 1, the
                            // pending button state is cancelled, the move text panel is pushed to
                            // z = -19 and the bottom buttons are shown, since a fighting squad has
                            // stopped.
                            if (this.buttonDown == 1)
                                if (i == this.selectedSquad)
                                {
                                    this.buttonDown = -1;
                                    moveTextPanel.transform.position = new Vector3 (moveTextPanel.transform.position.x,
                                                                                   moveTextPanel.transform.position.y,
                                                                                   -19);

                                    ShowBottomButtons();
                                }
                        }
                        else
                        {
                            // A new fight gets both sides a 1.8 delay; UpdateConditions lowers it
                            // by 1.1 per 0.8 s tick, so 1.8 becomes 0.7 and then -0.4, and hits
                            // only start after the second condition tick.
                            this.friendlyFightDelay[i] = 1.8f;
                            this.enemyFightDelay[j] = 1.8f;
                            this.enemySquadVisible[j] = 0;
                            // fightCount is read for the enemy and post-incremented for the
                            // friendly, so both sides get the same id and the next fight gets a
                            // fresh one.
                            this.enemyFightList[j] = this.fightCount;
                            this.friendlyFightList[i] = this.fightCount++;
                            // An enemy whose AI goal type is 1 loses its path and goal when
                            // caught, so it does not resume that route after the fight.
                            if (this.aiScript.goalType[j] == 1)
                            {
                                this.enemySquadPathPosition[j] = -1;
                                this.enemySquadPathSize[j] = 0;
                                this.aiScript.goalType[j] = 0;
                            }

                            this.enemySquadSpeed[j] = 0;
                            this.friendlySquadOldSpeed[i] = this.friendlySquadSpeed[i];
                            this.friendlySquadSpeed[i] = 0;
                            // enemyFightNum and friendlyFightNum record each side's size at the
                            // moment it enters the fight.
                            this.enemyFightNum[j] = this.enemySquadSize[j];
                            soundEffects.PlayOneShot(MusicList[2]);
                        }

                        this.friendlyFightNum[i] = this.friendlySquadSize[i];
                        // selectedSquad - 100 equals j only when the selected squad is enemy j, so
                        // the fight panel opens when either side of the pair is selected.
                        if (i == this.selectedSquad || j == this.selectedSquad - 100)
                            ShowFightPanel(i, j);
                    }

                }
                i++;
            }

            // Loop through all the enemy squads on the board
            // Check if squad is in a foot square
            // Match the foot square to the picture
            // Match the list id to the squad
            i = 0;
            // Mirrors the friendly loop from the enemy side; indices into the friendly arrays now
            // come from j, and enemy tile lookups use i + 100.
            while (i < this.numEnemySquads)

            {

                if (this.deletedEnemySquads[i] > 0)
                {
                    i++;
                    continue;
                }

                if (this.enemyFightList[i] == -1)
                {
                    // The + 100 offset tells GetTileUnderSquad to read the enemy arrays for squad
                    // i.
                    tileReturn = (int)GetTileUnderSquad(i + 100);
                    tileReturnType = this.tileData[tileReturn];
                    if (tileReturnType == 10)
                        j = IsFriendlySquadInSquare(tileReturn);
                    else
                        j = IsFriendlySquadInRange(0.9f, i);


                    if (j != -1)
                    {
                        //is friendly in a fight, if so just add the enemy to the fight. 
                        if (this.friendlyFightList[j] != -1)
                        {
                            // The enemy takes the fight id of the friendly it touched instead of
                            // opening a new fight.
                            this.enemyFightList[i] = this.friendlyFightList[j];
                            this.enemySquadSpeed[i] = 0;
                            // The old speed is only overwritten when the friendly is still moving;
                            // if it already stands at 0 because it is in a fight, its saved speed
                            // from before that fight is kept.
                            if (this.friendlySquadSpeed[j] != 0) // else it kept its speed when its fight began
                                this.friendlySquadOldSpeed[j] = this.friendlySquadSpeed[j];
                            this.friendlySquadSpeed[j] = 0;
                            this.enemySquadVisible[i] = 0;
                            if (IsInSelectedFight(i + 100) != 0)
                                FightRatio(i + 100);
                            // Same path and goal reset as for a caught enemy, applied here to the
                            // enemy that ran into the fight.
                            if (this.aiScript.goalType[i] == 1)
                            {
                                this.enemySquadPathPosition[i] = -1;
                                this.enemySquadPathSize[i] = 0;
                                this.aiScript.goalType[i] = 0;
                            }

                            // Cancels the selected friendly's pending button state exactly as the
                            // first loop does, now that the friendly is j.
                            if (this.buttonDown == 1)
                                if (j == this.selectedSquad)
                                {
                                    this.buttonDown = -1;
                                    moveTextPanel.transform.position = new Vector3 (moveTextPanel.transform.position.x,
                                                                                   moveTextPanel.transform.position.y,
                                                                                   -19);
                                    ShowBottomButtons();
                                }
                            this.enemyFightNum[i] = this.enemySquadSize[i];
                        }
                        else
                        {
                            // A new fight started from the enemy side sets the same 1.8 delays and
                            // shared id as one started from the friendly side.
                            this.friendlyFightDelay[j] = 1.8f;
                            this.enemyFightDelay[i] = 1.8f;
                            this.enemySquadVisible[i] = 0;
                            this.enemyFightList[i] = this.fightCount;
                            this.friendlyFightList[j] = this.fightCount++;
                            this.friendlySquadOldSpeed[j] = this.friendlySquadSpeed[j];
                            this.friendlySquadSpeed[j] = 0;
                            this.enemySquadSpeed[i] = 0;

                            this.friendlyFightNum[j] = this.friendlySquadSize[j];
                            soundEffects.PlayOneShot(MusicList[2]);
                        }

                        this.enemyFightNum[i] = this.enemySquadSize[i];
                        // ShowFightPanel always takes the friendly index first, so the arguments
                        // are swapped here compared with the first loop.
                        if (i == this.selectedSquad - 100 || j == this.selectedSquad)
                            ShowFightPanel(j, i);
                    }
                }
                i++;
            }
            // Subtracting rather than resetting keeps the leftover time for the next check.
            fightCheckTimer -= 1;
        }
    }

    /// <summary>
    /// Resolves combat every 0.5 s: each fighting squad gets a new fight icon and, once its start
    /// delay is over, one roll to lose a man and one roll against the nearest opposing squad in the
    /// battle.
    /// </summary>
    public virtual void UpdateFights(float ts)
    { 
        int i;
        int j;
        int end;
        float chance; //see fightratio

        fightUpdateTimer += Time.deltaTime * ts;
        if (fightUpdateTimer > 0.5f)
        {

            i = 0;
            while (i < this.numFriendlySquads)
            {
                if (this.friendlyFightList[i] != -1)
                {
                    // Keeps drawing until the icon differs from the current one, so the picture
                    // changes on every tick; with three choices this ends after a few draws.
                    while (true)
                    {
                        // Below 0.33 gives icon 8, below 0.66 gives icon 9, and anything else
                        // gives icon 7, each about a third of the time.
                        chance = Random.value;
                        //Missile
                        j = 7;
                        if (chance < 0.33f)
                            j = 8; //melee
                        else if (chance < 0.66f)
                            j = 9; //sword
                        if (j != this.friendlyFightIcon[i])
                        {
                            break;
                        }
                    }
                    this.friendlyFightIcon[i] = j;

                    // friendU and friendV hold texture offsets indexed by icon number, so the
                    // offset selects the matching picture on the pieces texture.
                    friendlyObject[i].renderer.material.SetTextureOffset ("_MainTex", new Vector2 (this.friendU[j], this.friendV[j]));

                    // check to see if target is already marked for deletion
                    end = -1;
                    // While the delay is still positive, end stays -1, so neither this squad nor
                    // its opponent can lose a man on this tick.
                    if (this.friendlyFightDelay[i] <= 0)
                    {
                        // Main check for hit

                        chance = FightRatio(i) * FightTerrain(i);
                        //detemine if anyone gets deleted in the attack
                        end = ClosestEnemySquadInBattle(i, 0);
                        // FightRatio times FightTerrain is this squad's chance of losing a man;
                        // for example a ratio of 0.3 on a tile whose terrain factor is 1/3 gives
                        // 0.1, and a product of 1 or more makes a loss certain.
                        if ((Random.value < chance))
                        {
                            // A positive deleted flag right after the removal means this was the
                            // last man, so blood is drawn between it and the enemy it was
                            // fighting.
                            DeleteManFromSquad(i);
                            if (this.deletedFriendlySquads[i] > 0 && end != -1)
                                DrawBlood(i, end + 100);
                        }
                    }
                    //end checks if target was found already, if not continue to check if an enemy was destroyed
                    if (end != -1)
                    {
                        //check for terrain fighbonus
                        chance = FightRatio(end + 100) * FightTerrain(end + 100);
                        // The opponent found above gets its own roll with its own ratio and
                        // terrain, so one friendly's tick can cost men on both sides.
                        if ((Random.value < chance))
                        {
                            // The opponent's closest friendly is looked up before the removal,
                            // because blood is drawn against it only if this removal deletes the
                            // enemy squad.
                            j = ClosestFriendlySquadInBattle(end, 0);
                            DeleteManFromSquad(end + 100);
                            //draw blood on the square if enemy is deleted
                            if (this.deletedEnemySquads[end] > 0 && j != -1)
                                DrawBlood(end + 100, j);
                        }

                    }
                }
                i++;
            }

            i = 0;
            // The enemy pass repeats the same icon change and hit rolls, with the sides swapped.
            while (i < this.numEnemySquads)
            {
                if (this.enemyFightList[i] != -1)
                {
                    while (true)
                    {
                        chance = Random.value;
                        //Missile
                        j = 7;
                        if (chance < 0.33f)
                            j = 8; //melee
                        else if (chance < 0.66f)
                            j = 9; //sword
                        if (j != this.enemyFightIcon[i])
                        {
                            break;
                        }
                    }
                    this.enemyFightIcon[i] = j;
                    enemyObject[i].renderer.material.SetTextureOffset ("_MainTex", new Vector2 (this.enemyU[j], this.enemyV[j]));


                    // Enemy pieces are also placed again each tick, with height 0.03 + (8 - z) /
                    // 16; for z = 4 that gives 0.28, so pieces further back on the board sit
                    // higher.
                    enemyObject[i].transform.position = new Vector3 (enemySquadX[i],
                        0.03f + (8 - this.enemySquadZ[i]) / 16,
                        this.enemySquadZ[i]);

                    // check to see if target is already marked for deletion
                    end = -1;
                    if (this.enemyFightDelay[i] <= 0)
                    {
                        //determine fight stats
                        chance = FightRatio(i + 100) * FightTerrain(i + 100);
                        end = ClosestFriendlySquadInBattle(i, 0);
                        if ((Random.value < chance))
                        {
                            DeleteManFromSquad(i + 100);
                            // A nonzero deleted flag means the enemy squad has just been removed,
                            // so blood is drawn toward the friendly it was fighting.
                            if (deletedEnemySquads[i] != 0 && end != -1)
                                //draw blood on the square if deleted
                                DrawBlood(i + 100, end);
                        }
                    }
                    //end checks if target was found already, if not continue to check if an enemy was destroyed
                    if (end != -1)
                    {
                        //check to see if there was a fightbonus on terrain
                        chance = FightRatio(end) * FightTerrain(end);
                        if ((Random.value < chance))
                        {
                            j = ClosestEnemySquadInBattle(end, 0);
                            DeleteManFromSquad(end);
                            //draw blood on the square if friendly is deleted
                            if (deletedFriendlySquads[end] != 0 && j != -1)
                                DrawBlood(end, j + 100);
                        }

                    }
                }

                i++;
            }
            fightUpdateTimer -= 0.5f;
        }
    }

    /// <summary>
    /// Returns the terrain multiplier for squad n's chance of losing a man in a fight, so values
    /// below 1 protect the squad and values above 1 expose it; it starts at 1 on other terrain.
    /// </summary>
    public virtual float FightTerrain(int n)
    {
        //Check for certain terrain benefits
        int tileReturn;
        float chance; //see fightratio
        chance = 1;

        // Only one tile type applies per tile, so the checks below never combine; tile 6 gives
        // 1/2.25, about 0.444, tile 7 gives 1/3, and tile 3 gives 2.25.
        tileReturn = (int)GetTileUnderSquad(n);
        //fort gives attacker a bonus when attacking
        if (tileData[tileReturn] == 10)
            if ((n < 100 && siegeData[tileReturn] == 2) || (n > 99 && siegeData[tileReturn] == 1))
                chance /= 3;
        if (tileData[tileReturn] == 6)
            chance /= 2.25f;
        if (tileData[tileReturn] == 7)
            chance /= 3;
        if (tileData[tileReturn] == 3)
            chance *= 2.25f;
        return chance;
    }


    /// <summary>
    /// Ends squad n's fight for a friendly squad: gives back a marching speed if it still has a
    /// path, clears its fight id and lowers its condition according to its size.
    /// </summary>
    public virtual void RestoreFriend(int n)
    {
        int i;
        float chance;
        // Squads without a path keep their speed unchanged. A group value of -1 means ungrouped
        // and restores the saved old speed; 100 takes the speed of the first live squad whose
        // group is n; any other value copies the speed of the squad whose index it holds. The
        // first else belongs to the check for 100 and the last else to the check for -1.
        if (this.friendlySquadPathPosition[n] != -1)
            if (this.friendlySquadGroup[n] != -1)
                if (this.friendlySquadGroup[n] != 100)
                    this.friendlySquadSpeed[n] = this.friendlySquadSpeed[this.friendlySquadGroup[n]];
                else
                {
                    for (i = 0; i < this.numFriendlySquads; i++)
                    {
                        if (this.deletedFriendlySquads[i] != 0 || this.friendlySquadGroup[i] != n)
                        {
                            continue;
                        }
                        this.friendlySquadSpeed[n] = this.friendlySquadSpeed[i];
                        break;
                    }
                }
            else
                this.friendlySquadSpeed[n] = this.friendlySquadOldSpeed[n];
        this.friendlyFightList[n] = -1;
        // Condition is scaled by (size + 8) / 35: a 27-man squad keeps its condition, while a
        // 12-man squad at 80 drops to 80 × 20 / 35, about 45.7. A larger squad can be pushed above
        // 100 until UpdateConditions clamps it on its next tick.
        chance = this.friendlySquadSize[n];
        chance += 8;
        chance /= 35;
        this.friendlySquadCondition[n] = this.friendlySquadCondition[n] * chance;
        // The march icon is updated and the fight panel is closed if this squad was selected,
        // since its fight state has changed.
        SetSquadMarchIcon(n, 1);
        if (this.selectedSquad == n)
            HideFightPanel();

    }

    /// <summary>
    /// Ends enemy squad n's fight: an enemy with a path always resumes at speed 1, the squad is
    /// passed to HideSquad, and condition is scaled by the same (size + 8) / 35 rule as in
    /// RestoreFriend.
    /// </summary>
    public virtual void RestoreEnemy(int n)
    {
        float chance;
        if (this.enemySquadPathPosition[n] != -1)
            this.enemySquadSpeed[n] = 1;
        HideSquad(n);

        this.enemyFightList[n] = -1;
        this.enemyFightList[n] = -1;
        chance = this.enemySquadSize[n];
        chance += 8;
        chance /= 35;
        this.enemySquadCondition[n] = this.enemySquadCondition[n] * chance;
        SetSquadMarchIcon(n + 100, 1);
        if (this.selectedSquad == n + 100)
            HideFightPanel();

    }


    /// <summary>
    /// Every 0.8 s changes each squad's condition by where it is and whether it moves, counts down
    /// fight delays, rebuilds the siege markers on type 10 tiles and recolours the zones whose
    /// siege state changed.
    /// </summary>
    public virtual void UpdateConditions(float ts)
    {
        int i; //holds roving values
        int j;  // Tile index
        int t;  // Tile Type
        float c; //routing chance
        float cC; //current condition
        int restLimit; // condition below which enemies rest on a fort
        GameObject zone = null;

        conditionUpdateTimer += Time.deltaTime * ts;
        if (conditionUpdateTimer > 0.8f)
        {

            //Reset the siege array to zero
            i = 0;
            // siegeData is copied to oldSiegeData and cleared, so only sieges confirmed again on
            // this tick stay marked, and the old copy lets a siege that has already started
            // continue with a weaker test.
            while (i < this.totalSize)
            {
                oldSiegeData[i] = this.siegeData[i];
                this.siegeData[i] = 0;
                i++;
            }

            // Loop through all the squads to add conditin or take away conditon
            i = 0;
            while (i < this.numFriendlySquads)
            {
                if (this.deletedFriendlySquads[i] != 0)
                {
                    i++;
                    continue;
                }
                //Lower fight cooldown timer
                if (this.friendlyFightDelay[i] > 0)
                    this.friendlyFightDelay[i] = this.friendlyFightDelay[i] - 1.1f;
                //Check if squad is on a castle or in water
                j = (int)GetTileUnderSquad(i);
                t = this.tileData[j];
                // Base
                if (this.friendlySquadSpeed[i] == 0 || this.friendlySquadPathPosition[i] == -1)

                {
                    c = 1;
                    // A resting friendly gains 1 per tick by default, nothing on tile types 0, 3,
                    // 4 and 7, and recuperationRate on types 8 and 9.
                    if (t == 0 || t == 3 || t == 4 || t == 7)
                        c = 0;
                    if (t == 8 || t == 9)
                        c = this.recuperationRate;
                    //fount condition is damaged when enemies are close
                    if (t == 10)
                    {
                        // On a type 10 tile the gain is half recuperationRate, raised back to the
                        // full rate when any of the four neighbouring tiles (±1 and ±tilesX) is
                        // type 8 or 9.
                        c = this.recuperationRate / 2;
                        // if there is another friendly squad in the neighboring zone, condition damage is doubled
                        if (tileData[j + 1] == 8 || tileData[j + 1] == 9 || tileData[j - 1] == 8 || tileData[j - 1] == 9
                            || tileData[j + tilesX] == 8 || tileData[j + tilesX] == 9 || tileData[j - tilesX] == 8
                            || tileData[j - tilesX] == 9)
                            c *= 2;
                        //check if enemy is in a siege, if in range or previously sieged, faster condition lose
                        if ((EnemySiege(j) || (oldSiegeData[j] == 2 && IsEnemySquadInSquare(j) != -1)))
                        {
                            c = -1;
                            siegeData[j] = 2;
                        }
                    }
                }
                else    // On the move, take condition
                {
                    // Marching costs 1 per tick, doubled on tile types 0 and 6, times 4 at speed
                    // 2, halved on a flag of type 4 and doubled on type 5; for example speed 2 on
                    // type 6 with a type 4 flag gives -1 × 2 × 4 / 2 = -4.
                    c = -1;
                    if (t == 0 || t == 6)
                        c *= 2;
                    if (this.friendlySquadSpeed[i] == 2)
                        c *= 4;
                    //check if squad is in pass
                    if (friendlySquadFlagAttach[i] != -1)
                    {
                        if (flagType[friendlySquadFlagAttach[i]] == 4)
                            c /= 2;
                        if (flagType[friendlySquadFlagAttach[i]] == 5)
                            c *= 2;
                    }
                }
                // The value before the change is kept in cC so crossing the 10 threshold and
                // changes for the condition bar can be detected.
                cC = friendlySquadCondition[i];
                this.friendlySquadCondition[i] = this.friendlySquadCondition[i] + c;
                if (this.friendlySquadCondition[i] < 0)
                    this.friendlySquadCondition[i] = 0;
                if (this.friendlySquadCondition[i] > 100)
                    this.friendlySquadCondition[i] = 100;

                // The march icon is only updated when condition crosses 10 in either direction,
                // not on every change.
                if ((cC > 10 && this.friendlySquadCondition[i] <= 10) || (cC <= 10 && this.friendlySquadCondition[i] > 10))
                {
                    SetSquadMarchIcon(i, 1);
                    // A squad that drops to 10 or less is slowed from speed 2 to 1, and the speed
                    // toggle button is updated if it is selected so the UI matches.
                    if (this.friendlySquadCondition[i] <= 10 && this.friendlySquadSpeed[i] == 2)
                    {
                        this.friendlySquadSpeed[i] = 1;
                        if (i == selectedSquad)
                            ((UIStateToggleBtn)squadSpeedStoneButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(this.friendlySquadSpeed[i]);
                    }
                }
                if (i == this.selectedSquad && cC != this.friendlySquadCondition[i])
                {
                    c = this.friendlySquadCondition[i];
                    conditionBar.Value = c / 100;
                }
                // At condition 0 each tick has a 20 % chance to remove a man, so an exhausted
                // squad wastes away over time.
                if (this.friendlySquadCondition[i] == 0 && Random.value < 0.2f)
                {
                    DeleteManFromSquad(i);
                }
                i++;
            }

            // Loop through all the enemy squads on the board
            // Control their condition depending on where they are
            i = 0;
            while (i < numEnemySquads)
            {
                if (deletedEnemySquads[i] != 0)
                {
                    ++i;
                    continue;
                }
                if (this.enemyFightDelay[i] > 0)
                    this.enemyFightDelay[i] = this.enemyFightDelay[i] - 1.1f;
                j = (int)GetTileUnderSquad(i + 100);
                t = this.tileData[j];
                // Enemies use their own values: resting gives 1, 0 on tile type 0, 20 on types 8
                // and 9, and 5 on type 10, raised to 20 next to a type 8 or 9 tile.
                if (this.enemySquadSpeed[i] == 0 || this.enemySquadPathPosition[i] == -1)
                {
                    c = 1;
                    if (t == 0)
                        c = 0;
                    if (t == 8 || t == 9)
                        c = 20;
                    //fount condition is damaged when enemies are close
                    if (t == 10)
                    {
                        c = 5;
                        // if there is another squad in the neighboring zone, condition gain is raised
                        if (tileData[j + 1] == 8 || tileData[j + 1] == 9 || tileData[j - 1] == 8 || tileData[j - 1] == 9
                            || tileData[j + tilesX] == 8 || tileData[j + tilesX] == 9 || tileData[j - tilesX] == 8
                            || tileData[j - tilesX] == 9)
                            c = 20;
                        //check if enemy is in a siege, if in range or previously sieged, faster condition lose
                        if ((FriendlySiege(j) || (oldSiegeData[j] == 1 && IsFriendlySquadInSquare(j) != -1)))
                        {
                            c = -1;
                            siegeData[j] = 1;
                        }
                    }
                }
                else
                {
                    c = -1;
                    if (t == 0 || t == 6)
                        c *= 2;
                    if (this.enemySquadSpeed[i] == 2)
                        c *= 4;
                    //check for passes
                    if (this.enemySquadFlagAttach[i] != -1)
                    {
                        if (flagType[enemySquadFlagAttach[i]] == 4)
                            c /= 2;
                        if (flagType[enemySquadFlagAttach[i]] == 5)
                            c *= 2;
                    }
                }
                cC = enemySquadCondition[i];
                this.enemySquadCondition[i] = this.enemySquadCondition[i] + c;
                if (this.enemySquadCondition[i] < 0)
                    this.enemySquadCondition[i] = 0;
                if (this.enemySquadCondition[i] > 100)
                    this.enemySquadCondition[i] = 100;
                if ((cC > 10 && this.enemySquadCondition[i] <= 10) || (cC <= 10 && this.enemySquadCondition[i] > 10))
                {
                    SetSquadMarchIcon(i + 100, 1);
                    if (this.enemySquadCondition[i] <= 10 && this.enemySquadSpeed[i] == 2)
                        this.enemySquadSpeed[i] = 1;
                }
                //make sure enemy rests at the spot where they are supposed to long enough
                restLimit = 90;
                if (this.aiScript.goalType[i] == 3 && j == GetTileUnderFlag(this.aiScript.goal[i]))
                    restLimit = 10;
                //enemies rest if they are on a fort and their condition is low
                if (enemySquadSpeed[i] != 0
                    &&
                    !(this.enemySquadCondition[i] >= restLimit))
                    if (t == 8 || t == 9)
                    {
                        this.enemySquadSpeed[i] = 0;
                        this.enemySquadPathPosition[i] = -1;
                        this.enemySquadPathSize[i] = 0;
                        this.enemyResting[i] = 1;
                        SetSquadMarchIcon(i + 100, 1);
                        HideSquad(i);
                    }
                if (i + 100 == this.selectedSquad && cC != this.enemySquadCondition[i])
                {
                    c = this.enemySquadCondition[i];
                    conditionBar.Value = c / 100;
                }
                if (this.enemySquadCondition[i] == 0 && Random.value < 0.2f)
                {
                    DeleteManFromSquad(i + 100);
                }
                i++;
            }

            i = 0;
            // Recolours only tiles whose siege marker changed this tick; the zone object is found
            // by the tile index as its name.
            while (i < this.totalSize)
            {
                if (oldSiegeData[i] != siegeData[i])
                {
                    zone = GameObject.Find(i.ToString());
                    // When a siege ends the zone returns to white and TurnCastleDark greys it
                    // again if its recruits are used up; a new or changed siege tints it red.
                    if (siegeData[i] == 0)
                    {
                        zone.renderer.material.color = Color.white;
                        TurnCastleDark(i);

                    }
                    else
                        zone.renderer.material.color = new Color(1, 0.7f, 0.7f);
                }
                i++;
            }

            conditionUpdateTimer -= 0.8f;
        }
    }


    /// <summary>
    /// Every 0.4 s gives each marching squad on water or mountain tiles a chance to lose men;
    /// resting squads are skipped.
    /// </summary>
    public virtual void UpdateWaterMountain(float ts)
    {
        float chance;
        int i;
        int j;
        int t;
        float mountainChance;
        float waterChance;

        waterMountainUpdateTimer += Time.deltaTime * ts;
        if (waterMountainUpdateTimer > 0.4f)
        {
            // Calculate the chance of a water based chance
            waterChance = this.waterDanger;
            waterChance *= waterChance;
            waterChance /= 20000;
            mountainChance = this.mountainDanger;
            mountainChance *= mountainChance;
            mountainChance /= 20000;

            // Loop through all the friendly squads on the board
            // Control their condition depending on where they are
            // Update and check their water and mountain chance
            i = 0;
            while (i < numFriendlySquads)
            {
                if (this.deletedFriendlySquads[i] > 0)
                {
                    i++;
                    continue;
                }
                if (this.friendlySquadSpeed[i] == 0 || this.friendlySquadPathPosition[i] == -1)
                {
                    i++;
                    continue;
                } //don't do anything if they are not moving
                j = (int)GetTileUnderSquad(i);
                t = tileData[j];
                chance = 0;

                // Tile types 3 and 4 use the water chance and type 7 the mountain chance; any
                // other tile leaves the chance at 0 so no roll can succeed.
                if (t == 3 || t == 4)
                    chance = waterChance;
                if (t == 7)
                    chance = mountainChance;
                if (Random.value < chance)
                    DeleteManFromSquad(i);
                //recheck for a second try if moving quickly
                if (this.friendlySquadSpeed[i] > 1 && Random.value < chance)
                    DeleteManFromSquad(i);
                i++;
            }

            // Loop through all the enemy squads on the board
            // Update and check their water and mountain chance
            i = 0;
            while (i < numEnemySquads)
            {
                if (deletedEnemySquads[i] > 0)
                {
                    i++;
                    continue;
                }
                if (this.enemySquadSpeed[i] == 0 || this.enemySquadPathPosition[i] == -1)
                {
                    i++;
                    continue;
                } //don't do anything if they are not moving
                // Enemy squads take the same rolls, with tile lookup and removal addressed as i +
                // 100.
                j = (int)GetTileUnderSquad(i + 100);
                t = tileData[j];
                chance = 0;
                if (t == 3 || t == 4)
                    chance = waterChance;
                if (t == 7)
                    chance = mountainChance;
                if (Random.value < chance)
                    DeleteManFromSquad(i + 100);
                //recheck for a second try if moving quickly
                if (enemySquadSpeed[i] > 1 && Random.value < chance)
                    DeleteManFromSquad(i + 100);
                i++;
            }

            waterMountainUpdateTimer -= 0.4f;
        }
    }


    // Update the castles by adding men to an available squad
    // If none are available they will create a new squad
    // If a castle is empty they will darken to indicate an empty recuirt
    public virtual void UpdateCastles(float ts)
    {
        int i;
        int j;
        int k;
        int tileReturn;
        float squadX;
        float squadZ;
        float squadScale = 0;
        GameObject squadObject = null;

        // A recruitTimer of 0 turns recruiting off entirely.
        if (this.recruitTimer == 0)
            return;

        // The interval is recruitTimer seconds of scaled time, and each elapsed interval adds at
        // most one man per castle.
        castleUpdateTimer += Time.deltaTime * ts;
        //recruitTime is determined during level build
        if (castleUpdateTimer > this.recruitTimer)
        {
            // Loop through all the tiles to find all castles on the board
            // Add men to friendly or enemy squads if they are present in the same spot
            tileReturn = 0;
            while (tileReturn < totalSize)
            {

                // Only type 10 tiles with no siege marker and recruits left are processed.
                if (this.tileData[tileReturn] != 10 || this.siegeData[tileReturn] != 0 || this.castleCount[tileReturn] == 0)
                {
                    tileReturn++;
                    continue;
                }
                // j records the result of the search: 0 means no resting squad of that side is on
                // the castle, 1 means a man was added or a squad there is fighting, and 2 means
                // only full squads were found, with k holding the last one.
                j = 0; //flag to determine if a party already exists

                k = -1;
                i = 0;
                while (i < numFriendlySquads)
                {

                    // Only live, resting squads whose tile is this castle can take recruits.
                    if (this.deletedFriendlySquads[i] != 0 || GetTileUnderSquad(i) != tileReturn || this.friendlySquadSpeed[i] != 0)
                    {
                        i++;
                        continue;
                    }
                    // A resting squad on the castle that is in a fight stops recruiting there for
                    // this tick.
                    if (this.friendlyFightList[i] != -1)
                    {
                        j = 1;
                        break;
                    }
                    // A squad under 25 men takes the recruit; full squads are noted but the search
                    // goes on, so a later squad with room can still take the man.
                    if (this.friendlySquadSize[i] < 25)
                    {
                        AddManToSquad(i);
                        this.castleCount[tileReturn] = this.castleCount[tileReturn] - 1;
                        j = 1;
                        break;
                    }
                    else
                    {
                        j = 2;
                        k = i;
                    }
                    i++;
                }
                // When every resting friendly there is full, a new one-man squad is created in the
                // next free slot at the end of the friendly arrays.
                if (j == 2)
                {
                    // recruit new squad, even though there are ones there
                    j = numFriendlySquads;
                    numFriendlySquads++;

                    // Position comes from column tileReturn % tilesX and row tileReturn / tilesX,
                    // moved back 0.8 and jittered by up to 0.6; with tilesX = 10, tile 23 and
                    // tilesStartX = 0, x falls between 2.2 and 2.8.
                    squadX = tileReturn % tilesX + tilesStartX - 0.8f;
                    squadX += Random.value * 0.6f;
                    squadZ = tilesStartZ - tileReturn / tilesX - 0.8f;
                    squadZ += Random.value * 0.6f;

                    // Every per-squad array is set for the new slot, since it may hold values from
                    // an earlier squad.
                    this.numFriendlyMen += 1;
                    this.friendlySquadX[j] = squadX;
                    this.friendlySquadZ[j] = squadZ;
                    this.friendlySquadSize[j] = 1;
                    this.friendlySquadCondition[j] = 100;
                    this.friendlySquadFlagAttach[j] = -1;
                    this.deletedFriendlySquads[j] = 0;
                    this.friendlySquadGroup[j] = -1;
                    this.friendlySquadSpeed[j] = 0;
                    this.friendlySquadPathPosition[j] = -1;
                    this.friendlyDeleteManTimer[j] = 0;
                    this.friendlyFightList[j] = -1;

                    squadObject = ((GameObject)Instantiate(squadPrefab));
                    friendlyObject[j] = squadObject;

                    // The object is named "f" plus its index, in the same way enemies use "e".
                    squadObject.name = "f" + j;

                    // Scale is (100 + 2.5 × size) / 100, so one man gives 1.025 and 25 men give
                    // 1.625.
                    squadScale = 100 + friendlySquadSize[j] * 2.5f;
                    squadScale /= 100;
                    squadObject.transform.position = new Vector3 (squadX, 
                                                            0.03f + (8 - squadZ)/16,
                                                            squadZ);
                    squadObject.transform.localScale = new Vector3 (squadScale, 1, squadScale);
                    squadObject.renderer.material = pieces; //using the common texture assignment technique

                    squadObject.renderer.material.SetTextureScale ("_MainTex", new Vector2 (1.25f, 1.25f));

                    // Offset entry 0 is the starting picture for a new friendly squad.
                    squadObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (this.friendU[0], this.friendV[0]));

                    j = 1;
                    this.castleCount[tileReturn]--;
                }
                // If a friendly squad was present the castle serves only the friendly side this
                // tick; the enemy search below runs only when no resting friendly is there.
                if (j != 0)
                {
                    this.TurnCastleDark(tileReturn);
                    tileReturn++;
                    continue;
                }
                k = -1;
                i = 0;
                // Enemy recruiting follows the same steps, applied to resting enemy squads.
                while (i < numEnemySquads)
                {
                    if (this.deletedEnemySquads[i] != 0 || GetTileUnderSquad(i + 100) != tileReturn || this.enemySquadSpeed[i] != 0)
                    {
                        i++;
                        continue;
                    }
                    if (this.enemyFightList[i] != -1)
                    {
                        j = 1;
                        break;
                    }
                    if (this.enemySquadSize[i] < 25)
                    {
                        this.AddManToSquad(i + 100);
                        this.castleCount[tileReturn]--;
                        j = 1;
                        break;
                    }
                    else
                    {
                        j = 2;
                        k = i;
                    }
                    i++;
                }
                if (j == 2)
                {
                    // recruit new squad, even though there are ones there
                    j = this.numEnemySquads;
                    numEnemySquads += 1;

                    squadX = tileReturn % tilesX + tilesStartX - 0.8f;
                    squadX += Random.value * 0.6f;
                    squadZ = tilesStartZ - tileReturn / tilesX - 0.8f;
                    squadZ += Random.value * 0.6f;

                    this.numEnemyMen += 1;
                    this.enemySquadX[j] = squadX;
                    this.enemySquadZ[j] = squadZ;
                    this.enemySquadSize[j] = 1;
                    this.enemySquadCondition[j] = 100;
                    this.enemyResting[j] = 0;
                    this.enemySquadFlagAttach[j] = -1;
                    this.deletedEnemySquads[j] = 0;
                    this.enemySquadSpeed[j] = 0;
                    this.enemySquadPathPosition[j] = -1;
                    this.enemyDeleteManTimer[j] = 0;
                    this.enemySquadVisible[j] = 0;
                    this.enemyFightList[j] = -1;
                    // The new enemy copies sight, goal, aggressiveness and reserve from full squad
                    // k, which is always set when j is 2, but starts with no AI goal.
                    this.enemySquadSight[j] = this.enemySquadSight[k];
                    this.enemySquadGoal[j] = this.enemySquadGoal[k];
                    this.enemySquadAggressive[j] = this.enemySquadAggressive[k];
                    this.enemySquadReserve[j] = this.enemySquadReserve[k];
                    this.enemyFightIcon[j] = -1;
                    this.aiScript.goal[j] = -1;
                    this.aiScript.goalType[j] = 0;

                    squadObject = ((GameObject)Instantiate(squadPrefab));
                    this.enemyObject[j] = squadObject;
                    squadObject.name = "e" + j;

                    squadScale = 100 + this.enemySquadSize[j] * 2.5f;
                    squadScale /= 100;
                    squadObject.transform.position = new Vector3 (squadX,
                                                            0.03f + (8 - squadZ)/16,
                                                            squadZ);
                    squadObject.transform.localScale = new Vector3 (squadScale, 1, squadScale);
                    squadObject.renderer.material = pieces; //using the common texture assignment technique

                    squadObject.renderer.material.SetTextureScale ("_MainTex", new Vector2 (1.25f, 1.25f));
                    squadObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (this.enemyU[0], this.enemyV[0]));

                    this.castleCount[tileReturn]--;
                }
                // Greys the castle if its recruit count has reached 0.
                this.TurnCastleDark(tileReturn);
                tileReturn++;

            }
            castleUpdateTimer -= this.recruitTimer;
        }
    }

    /// <summary>
    /// Greys the zone object named after tile t once it has no recruits left, and clamps a negative
    /// count back to 0.
    /// </summary>
    public virtual void TurnCastleDark(int t)
    {
        if (this.castleCount[t] <= 0)
        {
            this.castleCount[t] = 0;
            GameObject.Find (t.ToString()).renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Once per second of scaled time calls IsSquadNear.
    /// </summary>
    public virtual void UpdateNextButton(float ts)
    {

        nextUpdateTimer += Time.deltaTime * ts;
        if (this.nextUpdateTimer > 1)
        {
            IsSquadNear();
            nextUpdateTimer -= 1;
        }
    }

    /// <summary>
    /// Removes one man from squad n, friendly below 100 and enemy otherwise: it updates the side's
    /// total, sets endgame when a side runs out, removes the squad at zero men or else flashes and
    /// shrinks its piece.
    /// </summary>
    public virtual void DeleteManFromSquad(int n)
    {
        float squadScale;
        int k;
        if (n < 100)
        {
            this.friendlySquadSize[n] = this.friendlySquadSize[n] - 1;

            // Dropping below playerMinimum sets endgame 2, unless playerEndgameGoal is 12 and
            // playerEndgameTo is set; reaching 0 sets endgame 2 in every case.
            if(--this.numFriendlyMen < this.playerMinimum)
                if(this.playerEndgameGoal != 12 || this.playerEndgameTo == -1)
                    this.endgame = 2;
            if (this.numFriendlyMen <= 0)
                this.endgame = 2;
            if (this.numFriendlyMen < 0)
                this.numFriendlyMen = 0;
            if (n == this.selectedSquad)
                sizeText.Text = this.friendlySquadSize[n].ToString();
            if (this.friendlySquadSize[n] == 0)
                DeleteSquad(n);
            else
            {
                // The piece is tinted red and friendlyDeleteManTimer is set to 0.4 for the hit.
                this.friendlyObject[n].renderer.material.color = new Color(1f, 0.5f, 0.5f);
                this.friendlyDeleteManTimer[n] = 0.4f;


                // Scale follows the new size: a squad going from 10 to 9 men shrinks from 1.25 to
                // 1.225.
                squadScale = 100 + friendlySquadSize[n] * 2.5f;
                squadScale /= 100;
                friendlyObject[n].transform.localScale = new Vector3 (squadScale, 1, squadScale);

            }
        }
        else
        {
            k = n - 100;
            enemySquadSize[k] = this.enemySquadSize[k] - 1;
            // The enemy side sets endgame 1 once its total of men drops below 1.
            if (--this.numEnemyMen < 1)
                this.endgame = 1;

            if (n == this.selectedSquad)
                sizeText.Text = this.enemySquadSize[k].ToString();
            if (this.enemySquadSize[k] == 0)
                DeleteSquad(n);
            else
            {
                this.enemyObject[k].renderer.material.color = new Color(1f, 0.5f, 0.5f);
                this.enemyDeleteManTimer[k] = 0.4f;


                squadScale = 100 + enemySquadSize[k] * 2.5f;
                squadScale /= 100;
                enemyObject[k].transform.localScale = new Vector3 (squadScale, 1, squadScale);
            }
        }


    }
}

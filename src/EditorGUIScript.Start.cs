/*
 * Sets up the scene and game state when the component starts. It records the runtime platform,
 * finds helper components and named objects, and derives a screen-size factor and an aspect bucket
 * from the display. That bucket indexes per-aspect tables that place and scale the camera and the
 * UI panels. From the adjusted camera it turns playfield bounds into camera movement limits, then
 * allocates the tile, squad, flag and file arrays, creates one terrain tile per grid cell and
 * fills some lookup data with -1. Last, it loads the text content, calls ReadOpponent,
 * checkForCampaigns and LoadSettings, sets up music from the loaded settings and starts the
 * purchase listener, and later steps rely on the earlier ones.
 */
using UnityEngine;

public partial class EditorGUIScript : MonoBehaviour
{
    /// <summary>
    /// Unity calls Start once before the first frame update. Because it is virtual, a subclass
    /// override replaces all of this setup unless it calls the base method.
    /// </summary>
    public virtual void  Start ()
    {
        int i;
        int j;
        int k;
        GameObject tileInstance;
        IUIListObject myObject;

        // myRuntime stays 0 for any platform not tested below: iPhone gives 1, Android 2 and the
        // macOS standalone player 3. The checks are separate ifs, but Application.platform has one
        // value, so at most one of them matches.
        myRuntime = 0;
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            myRuntime = 1;
        }
        if(Application.platform == RuntimePlatform.Android)
        {
            myRuntime = 2;
        }
        if(Application.platform == RuntimePlatform.OSXPlayer)
        {
            myRuntime = 3;
        }

        // GetComponent looks only on this same GameObject, so FogScript, EnemyAIScript and
        // PathFinding must be attached next to this component, or these fields end up null.
        fogScript = (FogScript)GetComponent(typeof(FogScript));
        aiScript = (EnemyAIScript)GetComponent(typeof(EnemyAIScript));
        pathScript = (PathFinding)GetComponent(typeof(PathFinding));
        
        // GameObject.Find matches active objects by exact name and returns null when none is
        // found. googleScript is used without a null check near the end of Start, so an active
        // object with that name must exist in the scene.
        buttonsScript = GameObject.Find("ButtonsScript");
        googleScript = GameObject.Find("GoogleIABEventListener");
        
        // Integer division is used here, so a 1025-pixel width gives a center of 512.
        screenCenterX = Screen.width /2;
        screenCenterY = Screen.height /2;
        
        // Screen.dpi reports 0 when the platform cannot find it, so a 5-inch width is assumed
        // instead of dividing by zero. Otherwise screenWidth is the physical width in inches: 1920
        // px at 320 dpi gives 6.0.
        if(Screen.dpi == 0)
            screenWidth = 5.0F;
        else
            screenWidth = Screen.width / Screen.dpi;
            
        // screenRes shrinks linearly as the physical width grows: 6.0 inches gives 2.75 - 1.2 =
        // 1.55. At exactly 11.25 inches the formula gives 0.5, the same as the clamp, so the value
        // is continuous and never falls below 0.5. When dpi is unknown, the fixed 1.93 is used
        // instead of running the assumed 5 inches through the formula, which would give 1.75.
        if(Screen.dpi == 0)
        {
            screenRes = 1.93F;
        }
        else if (screenWidth > 11.25F)
        {
            screenRes = .5F;
        }
        else
        {
            screenRes = 2.75F - (.2F * screenWidth);
        }
        
        // gameAspect sorts the width/height ratio into buckets 0 to 4, widest first, and indexes
        // every per-aspect table below, so each of those arrays needs at least five entries.
        // Examples: 16:9 (1.78) gives 0, 3:2 (1.5) gives 2 and 4:3 (1.33) gives 3. The comparisons
        // are strict, so a ratio of exactly 1.65 lands in bucket 1.
        if (camera.aspect > 1.65F){ 
            gameAspect = 0;
        }
        else if (camera.aspect > 1.55F){ 
            gameAspect = 1; //16:10 1.6
        }
        else if (camera.aspect > 1.4F){ 
            gameAspect = 2;
        }
        else if (camera.aspect > 1.3F){ 
            gameAspect = 3;
        }
        else {                  
            gameAspect = 4; //5:4 1.25
        }
        
        // These are the default panel offsets, used as-is by buckets 0 and 1; the branches for
        // buckets 2, 3 and 4 overwrite some of them. They are only stored here and not applied to
        // any transform.
        this.loadPanelX = -5.0F;
        this.introPanelX = 1.41F;
        this.introHelpX = .75F;
        this.gamePanelX = -1.35F;
        // A single chained assignment gives the main camera, the UI camera and zoomStart the same
        // orthographic size from the table, so zoomStart keeps that starting size.
        zoomStart = this.camera.orthographicSize = uiCamera.orthographicSize = aspectSize[gameAspect]; 
        // Transform.position returns a copy of the Vector3, so each axis change is made on a local
        // copy that is then written back. Assigning to position.x directly would not compile.
        Vector3 cameraPos = this.transform.position; 
        cameraPos.x = aspectX[gameAspect]; 
        this.transform.position = cameraPos;
        Vector3 cameraPos2 = this.transform.position; 
        cameraPos2.z = aspectZ[gameAspect]; 
        this.transform.position = cameraPos2;
        // The title panel's z scale, world x and world z all come from tables indexed by the
        // aspect bucket.
        titlePanel.transform.localScale = new Vector3(1.0F, 1.0F, titleScaleZ[gameAspect]);
        Vector3 titlePos = titlePanel.transform.position;
        titlePos.x = titleX[gameAspect];
        titlePanel.transform.position = titlePos;
        Vector3 titlePos2 = titlePanel.transform.position;
        titlePos2.z = titleZ[gameAspect];
        titlePanel.transform.position = titlePos2;
        // The left and right button panels share the size tables. Their x is set in world space
        // but their z in local space, so the z table values are relative to each panel's parent.
        leftPanel.transform.localScale = new Vector3(aspectButtonXSize[gameAspect], 1.0F, aspectButtonZSize[gameAspect]);
        Vector3 leftPos = leftPanel.transform.position;
        leftPos.x = aspectLButtonX[gameAspect];
        leftPanel.transform.position = leftPos;
        Vector3 leftPosL = leftPanel.transform.localPosition;
        leftPosL.z = aspectButtonZ[gameAspect]; 
        leftPanel.transform.localPosition = leftPosL;
        rightPanel.transform.localScale = new Vector3(aspectButtonXSize[gameAspect], 1.0F, aspectButtonZSize[gameAspect]);
        Vector3 rightPos = rightPanel.transform.position;
        rightPos.x = aspectRButtonX[gameAspect];
        rightPanel.transform.position = rightPos;
        Vector3 rightPosL = rightPanel.transform.localPosition;
        rightPosL.z = aspectButtonZ[gameAspect]; 
        rightPanel.transform.localPosition = rightPosL;
        // Both text panels take the same width and local x from the tables, which keeps them
        // aligned with each other.
        groupTextPanel.transform.localScale = new Vector3(textPanelXSize[gameAspect], 1.0F, 1.0F);
        moveTextPanel.transform.localScale = new Vector3(textPanelXSize[gameAspect], 1.0F, 1.0F);
        Vector3 groupTextPos = groupTextPanel.transform.localPosition;
        groupTextPos.x = textPanelX[gameAspect];
        groupTextPanel.transform.localPosition = groupTextPos;
        Vector3 moveTextPos = moveTextPanel.transform.localPosition;
        moveTextPos.x = textPanelX[gameAspect];
        moveTextPanel.transform.localPosition = moveTextPos;
        // fightPanelZ gets one value for every bucket, and no branch below changes it.
        this.fightPanelZ = 1.59F;
        // Bucket 0, the widest screens, sets the z scale of most help and menu panels to 0.9 and
        // moves them on z. These are absolute values, not offsets, so they replace the transforms
        // set in the scene.
        if(gameAspect == 0)
        {
            Vector3 loadYScale = loadPanel.transform.localScale;
            loadYScale.y = 1.17F;
            loadPanel.transform.localScale = loadYScale;
            Vector3 loadPos = loadPanel.transform.position;
            loadPos.z = 2.9F;
            loadPanel.transform.position = loadPos;
            Vector3 aboutXScale = aboutPanel.transform.localScale;
            aboutXScale.x = 1.05F;
            aboutPanel.transform.localScale = aboutXScale;
            Vector3 aboutZScale = aboutPanel.transform.localScale;
            aboutZScale.z = 0.88F;
            aboutPanel.transform.localScale = aboutZScale;
            Vector3 aboutPos = aboutPanel.transform.position;
            aboutPos.z = 0;
            aboutPanel.transform.position = aboutPos;
            Vector3 zScale = introPanel.transform.localScale;
            zScale.z = .9F;
            introPanel.transform.localScale = zScale;
            Vector3 introPos = introPanel.transform.position;
            introPos.z = .3F;
            introPanel.transform.position = introPos;
            Vector3 zScale2 = loadPanelHelp.transform.localScale;
            zScale2.z = .9F;
            loadPanelHelp.transform.localScale = zScale2;
            Vector3 zPos = loadPanelHelp.transform.position;
            zPos.z = .3F;
            loadPanelHelp.transform.position = zPos;
            Vector3 zScale4 = introPanelHelp.transform.localScale;
            zScale4.z = .9F;
            introPanelHelp.transform.localScale = zScale4;
            Vector3 zPos2 = introPanelHelp.transform.position;
            zPos2.z = .3F;
            introPanelHelp.transform.position = zPos2;
            Vector3 zScale3 = howToPlayPanel.transform.localScale;
            zScale3.z = .9F;
            howToPlayPanel.transform.localScale = zScale3;
            Vector3 zPos3 = howToPlayPanel.transform.position;
            zPos3.z = .3F;
            howToPlayPanel.transform.position = zPos3;
            Vector3 zScale5 = tipsPanel.transform.localScale;
            zScale5.z = .9F;
            tipsPanel.transform.localScale = zScale5;
            Vector3 zPos4 = tipsPanel.transform.position;
            zPos4.z = .3F;
            tipsPanel.transform.position = zPos4;
            Vector3 zScale6 = rulesPanel.transform.localScale;
            zScale6.z = .9F;
            rulesPanel.transform.localScale = zScale6;
            Vector3 zPos5 = rulesPanel.transform.position;
            zPos5.z = .3F;
            rulesPanel.transform.position = zPos5;
            Vector3 zScale7 = storePanel.transform.localScale;
            zScale7.z = .9F;
            storePanel.transform.localScale = zScale7;
            Vector3 pos = storePanel.transform.position;
            pos.z = .3F;
            storePanel.transform.position = pos;
            Vector3 pos1 = mainHelpPanel.transform.position;
            pos1.z = -1.0F;
            mainHelpPanel.transform.position = pos1;
            Vector3 scale = mainHelpPanel.transform.localScale;
            scale.z = .9F;
            mainHelpPanel.transform.localScale = scale;
        }
        // Bucket 2 enlarges the intro panels slightly, narrows and deepens the game panel, and
        // replaces the stored intro and game panel offsets. Bucket 1 has no branch and keeps the
        // scene's own panel transforms.
        if(gameAspect == 2)
        {
            Vector3 zScale = introPanel.transform.localScale;
            zScale.z = 1.02F;
            introPanel.transform.localScale = zScale;
            Vector3 zPos = introPanel.transform.position;
            zPos.z = .05F;
            introPanel.transform.position = zPos;
            Vector3 xScale = introPanel.transform.localScale;
            xScale.x = 1.02F;
            introPanel.transform.localScale = xScale;
            this.introPanelX = 1.0F;
            Vector3 xScale1 = introPanelHelp.transform.localScale;
            xScale1.x = 1.02F;
            introPanelHelp.transform.localScale = xScale1;
            Vector3 zScale2 = introPanelHelp.transform.localScale;
            zScale2.z = 1.02F;
            introPanelHelp.transform.localScale = zScale2;
            Vector3 zPos2 = introPanelHelp.transform.position;
            zPos2.z = .1F;
            introPanelHelp.transform.position = zPos2;
            this.introHelpX = .25F;
            Vector3 xScale2 = gamePanel.transform.localScale;
            xScale2.x = .88F;
            gamePanel.transform.localScale = xScale2;
            Vector3 zScale3 = gamePanel.transform.localScale;
            zScale3.z = 1.2F;
            gamePanel.transform.localScale = zScale3;
            Vector3 gamePos = gamePanel.transform.position;
            gamePos.z = 2;
            gamePanel.transform.position = gamePos;
            this.gamePanelX = -1.1F;
            Vector3 joinHelpScale = joinPanelHelp.transform.localScale;
            joinHelpScale.x = .92F;
            joinPanelHelp.transform.localScale = joinHelpScale;
        }
        // Bucket 3 adjusts the most panels of any branch, including the load panel's size and its
        // stored x offset of -4.35.
        if(gameAspect == 3)
        {
            //ipad    
            Vector3 xScale = howToPlayPanel.transform.localScale;
            xScale.x = .94F;
            howToPlayPanel.transform.localScale = xScale;
            Vector3 zPos = howToPlayPanel.transform.position;
            zPos.z = 0;
            howToPlayPanel.transform.position = zPos;
            Vector3 xScale1 = loadPanel.transform.localScale;
            xScale1.x = 1.17F;
            loadPanel.transform.localScale = xScale1;
            Vector3 yScale = loadPanel.transform.localScale;
            yScale.y = 1.35F;
            loadPanel.transform.localScale = yScale;
            Vector3 zPos1 = loadPanel.transform.position;
            zPos1.z = 3.2F;
            loadPanel.transform.position = zPos1;
            this.loadPanelX = -4.35F;
            Vector3 zScale = aboutPanel.transform.localScale;
            zScale.z = 1.05F;
            aboutPanel.transform.localScale = zScale;
            Vector3 zPos2 = aboutPanel.transform.position;
            zPos2.z = -.3F;
            aboutPanel.transform.position = zPos2;
            Vector3 xScale2 = aboutPanel.transform.localScale;
            xScale2.x = .95F;
            aboutPanel.transform.localScale = xScale2;
            Vector3 zScale1 = introPanel.transform.localScale;
            zScale1.z = 1.05F;
            introPanel.transform.localScale = zScale1;
            Vector3 zPos3 = introPanel.transform.position;
            zPos3.z = 0;
            introPanel.transform.position = zPos3;
            Vector3 xScale3 = introPanel.transform.localScale;
            xScale3.x = .95F;
            introPanel.transform.localScale = xScale3;
            this.introPanelX = 1.0F;
            Vector3 xScale4 = introPanelHelp.transform.localScale;
            xScale4.x = .95F;
            introPanelHelp.transform.localScale = xScale4;
            Vector3 zScale2 = introPanelHelp.transform.localScale;
            zScale2.z = 1.03F;
            introPanelHelp.transform.localScale = zScale2;
            Vector3 zPos4 = introPanelHelp.transform.position;
            zPos4.z = -.2F;
            introPanelHelp.transform.position = zPos4;
            this.introHelpX = .25F;
            Vector3 xScale5 = squadPanelHelp.transform.localScale;
            xScale5.x = .92F;
            squadPanelHelp.transform.localScale = xScale5;
            Vector3 xScale6 = gamePanel.transform.localScale;
            xScale6.x = .88F;
            gamePanel.transform.localScale = xScale6;
            Vector3 zScale3 = gamePanel.transform.localScale;
            zScale3.z = 1.2F;
            gamePanel.transform.localScale = zScale3;
            Vector3 gPos = gamePanel.transform.position;
            gPos.z = 2;
            gamePanel.transform.position = gPos;
            this.gamePanelX = -1.1F;
            Vector3 zScale5 = tipsPanel.transform.localScale;
            zScale5.z = .96F;
            tipsPanel.transform.localScale = zScale5;
            Vector3 xScale8 = tipsPanel.transform.localScale;
            xScale8.x = .95F;
            tipsPanel.transform.localScale = xScale8;
            Vector3 xScale10 = rulesPanel.transform.localScale;
            xScale10.x = .93F;
            rulesPanel.transform.localScale = xScale10;
            Vector3 xScale12 = storePanel.transform.localScale;
            xScale12.x = .93F;
            storePanel.transform.localScale = xScale12;
            Vector3 scale = mainHelpPanel.transform.localScale;
            scale.x = .92F;
            mainHelpPanel.transform.localScale = scale;
            Vector3 pos = mainHelpPanel.transform.position;
            pos.z = -1.0F;
            mainHelpPanel.transform.position = pos;
            Vector3 xScale15 = joinPanelHelp.transform.localScale;
            xScale15.x = .92F;
            joinPanelHelp.transform.localScale = xScale15;
        }
        // Bucket 4 follows the same pattern as bucket 3, with larger load, about and intro panels
        // and positions moved further toward negative z.
        if(gameAspect == 4)
        {
            //5:4 
            Vector3 xScale = howToPlayPanel.transform.localScale;
            xScale.x = .94F;
            howToPlayPanel.transform.localScale = xScale;
            Vector3 zPos1 = howToPlayPanel.transform.position;
            zPos1.z = -1.0F;
            howToPlayPanel.transform.position = zPos1;
            Vector3 xScale1 = loadPanel.transform.localScale;
            xScale1.x = 1.2F;
            loadPanel.transform.localScale = xScale1;
            Vector3 yScale = loadPanel.transform.localScale;
            yScale.y = 1.5F;
            loadPanel.transform.localScale = yScale;
            Vector3 zPos2 = loadPanel.transform.position;
            zPos2.z = 3.9F;
            loadPanel.transform.position = zPos2;
            this.loadPanelX = -4.5F;
            Vector3 zScale2 = aboutPanel.transform.localScale;
            zScale2.z = 1.15F;
            aboutPanel.transform.localScale = zScale2;
            Vector3 zPos3 = aboutPanel.transform.position;
            zPos3.z = -1;
            aboutPanel.transform.position = zPos3;
            Vector3 zScale4 = loadPanelHelp.transform.localScale;
            zScale4.z = 1.15F;
            loadPanelHelp.transform.localScale = zScale4;
            Vector3 xScale2 = loadPanelHelp.transform.localScale;
            xScale2.x = .95F;
            loadPanelHelp.transform.localScale = xScale2;
            Vector3 zPos4 = loadPanelHelp.transform.position;
            zPos4.z = -.65F;
            loadPanelHelp.transform.position = zPos4;
            Vector3 zScale6 = introPanel.transform.localScale;
            zScale6.z = 1.15F;
            introPanel.transform.localScale = zScale6;
            Vector3 xScale3 = introPanel.transform.localScale;
            xScale3.x = .95F;
            introPanel.transform.localScale = xScale3;
            Vector3 zPos5 = introPanel.transform.position;
            zPos5.z = -.65F;
            introPanel.transform.position = zPos5;
            this.introPanelX = 1.0F;
            Vector3 xScale4 = introPanelHelp.transform.localScale;
            xScale4.x = .95F;
            introPanelHelp.transform.localScale = xScale4;
            Vector3 zScale8 = introPanelHelp.transform.localScale;
            zScale8.z = 1.14F;
            introPanelHelp.transform.localScale = zScale8;
            Vector3 zPos6 = introPanelHelp.transform.position;
            zPos6.z = -.6F;
            introPanelHelp.transform.position = zPos6;
            this.introHelpX = .25F;
            Vector3 xScale5 = gamePanel.transform.localScale;
            xScale5.x = .9F;
            gamePanel.transform.localScale = xScale5;
            Vector3 zScale10 = tipsPanel.transform.localScale;
            zScale10.z = 1.18F;
            tipsPanel.transform.localScale = zScale10;
            Vector3 zPos7 = tipsPanel.transform.position;
            zPos7.z = -.8F;
            tipsPanel.transform.position = zPos7;
            Vector3 xScale6 = squadPanelHelp.transform.localScale;
            xScale6.x = .92F;
            squadPanelHelp.transform.localScale = xScale6;
            this.gamePanelX = -1.1F;
            Vector3 zScale14 = tipsPanel.transform.localScale;
            zScale14.z = .96F;
            tipsPanel.transform.localScale = zScale14;
            Vector3 xScale10 = tipsPanel.transform.localScale;
            xScale10.x = .96F;
            tipsPanel.transform.localScale = xScale10;
            Vector3 xScale12 = rulesPanel.transform.localScale;
            xScale12.x = .95F;
            rulesPanel.transform.localScale = xScale12;
            Vector3 xScale14 = storePanel.transform.localScale;
            xScale14.x = .95F;
            storePanel.transform.localScale = xScale14;
            Vector3 scale = mainHelpPanel.transform.localScale;
            scale.x = .92F;
            mainHelpPanel.transform.localScale = scale;
            Vector3 joinHelpScale = joinPanelHelp.transform.localScale;
            joinHelpScale.x = .92F;
            joinPanelHelp.transform.localScale = joinHelpScale;
        }
        // Only buckets 3 and 4, the narrowest ratios, move the men panel to world x -8.
        if(gameAspect > 2)
        {
            Vector3 pos1 = menPanel.transform.position;
            pos1.x = -8.0F;
            menPanel.transform.position = pos1;
        }
        // Translate defaults to the panel's own local axes, so this shifts the title one unit
        // along its local z, relative to the table position set above.
        if(gameAspect == 0)
        {
            titlePanel.transform.Translate(0, 0, -1);
        }
        // Camera movement limits: points on the playfield edges are projected to screen pixels,
        // clamped to the screen, moved inward and converted back to world coordinates. This has to
        // come after the camera setup above, because both conversions use the camera's final size
        // and position.
        cameraMaxX.x = Screen.width + 5;
        cameraMaxZ = this.camera.WorldToScreenPoint(new Vector3(0, 0, 8));
        // If world z = 8 projects above the screen, the value is clamped to the top edge.
        if(cameraMaxZ.y > Screen.height)
            cameraMaxZ.y = Screen.height;
        // If world x = -13 falls left of the screen, the whole vector is reset to the origin, so
        // the left limit falls back to pixel 0.
        cameraMinX = this.camera.WorldToScreenPoint(new Vector3(-13, 0, 0));
        if(cameraMinX.x < 0)
            cameraMinX = new Vector3(0, 0, 0);
        cameraMinZ = this.camera.WorldToScreenPoint(new Vector3(0, 0, -8));
        // offsetPixels is 1.5% of (width + 5), truncated. For example, a 1280-pixel screen gives
        // 1285 * 0.015 = 19.275, so 19.
        int offsetPixels = (int)(cameraMaxX.x*.015f);
        // The inward margins differ per side. With 19 pixels: left and right move in 3.8 px,
        // bottom 57 px and top 19 px. Only x is kept from the horizontal conversions and only z
        // from the vertical ones, so screen y is read as world z.
        Vector3 screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(cameraMinX.x+(offsetPixels*.2f),0 , this.camera.nearClipPlane));
        this.moveLeftLimit = screenWorldPoint.x; 
        screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(cameraMaxX.x-(offsetPixels*.2f),0 , this.camera.nearClipPlane));
        this.moveRightLimit = screenWorldPoint.x;
        screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(0, cameraMinZ.y+(offsetPixels*3), this.camera.nearClipPlane));
        this.moveBottomLimit = screenWorldPoint.z; 
        screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(0, cameraMaxZ.y-offsetPixels, this.camera.nearClipPlane));
        this.moveTopLimit = screenWorldPoint.z;
        
        // totalSize is the number of tiles. tilesX, tilesZ and maxNumSquads must already hold
        // their values, since every array below is sized from them and created new, which drops
        // any earlier contents.
        totalSize = tilesX * tilesZ;
       
        tileData = new int[totalSize];
        // castles, siegeData, oldSiegeData and castleCount each hold one int per tile, indexed the
        // same way as tileData.
        castles = new int[totalSize];
        siegeData = new int[totalSize];
        oldSiegeData = new int[totalSize];
        castleCount = new int[totalSize];
        // cornerData holds four ints per tile, so tile t uses indices 4t to 4t+3. All of them are
        // set to -1 further down.
        cornerData = new int[totalSize * 4];
        // Squad state is kept in parallel arrays indexed by squad slot 0 to maxNumSquads-1, with
        // one set for friendly squads and one for enemy squads.
        friendlySquadSize = new int[maxNumSquads];
        friendlySquadCondition = new float[maxNumSquads];
        friendlySquadFlagAttach = new int[maxNumSquads];
        enemySquadFlagAttach = new int[maxNumSquads];
        enemySquadX = new float[maxNumSquads];
        enemySquadZ = new float[maxNumSquads]; 
        enemySquadSize = new int[maxNumSquads];
        enemySquadCondition = new float[maxNumSquads];
        enemyResting = new int[maxNumSquads];
        enemySquadAggressive = new int[maxNumSquads];
        enemySquadReserve = new int[maxNumSquads];
        enemySquadSight = new int[maxNumSquads];
        enemySquadGoal = new int[maxNumSquads];
        enemySquadSpeed = new int[maxNumSquads];
        enemySquadVisible = new int[maxNumSquads];
        // Each path buffer holds 36 * 7 = 252 ints per squad slot, for maxNumSquads slots.
        enemySquadPaths = new int[36 * 7 * maxNumSquads];
        enemySquadPathSize = new int[maxNumSquads];
        enemySquadPathPosition = new int[maxNumSquads];
        enemySquadStartX = new float[maxNumSquads];
        enemySquadStartZ = new float[maxNumSquads]; 
        enemySquadEndX = new float[maxNumSquads];
        enemySquadEndZ = new float[maxNumSquads]; 
        enemySquadFinalX = new float[maxNumSquads];
        enemySquadFinalZ = new float[maxNumSquads];  
        enemySquadGround = new float[maxNumSquads];
        enemySquadAngle = new float[maxNumSquads];
        enemySquadPathProgress = new float[maxNumSquads]; 
        enemyDeleteManTimer = new float[maxNumSquads]; 
        enemyFightNum = new int[maxNumSquads];
        enemyFightIcon = new int[maxNumSquads];
        enemyObject = new GameObject[maxNumSquads];
        enemyFinalGoal = new int[maxNumSquads];
        enemyFightList = new int[maxNumSquads];
        enemyFightDelay = new float[maxNumSquads];
        // The file and campaign arrays have fixed sizes of 100 or 200 entries that do not depend
        // on the map size or squad count.
        directories = new string[100];
        storeFile = new string[100];
        played = new int[100];
        // Uses the same 252-ints-per-slot layout as enemySquadPaths.
        friendlySquadPaths = new int[36 * 7 * maxNumSquads]; 
        friendlySquadPathSize = new int[maxNumSquads];
        friendlySquadPathPosition = new int[maxNumSquads];
        friendlySquadStartX = new float[maxNumSquads];
        friendlySquadStartZ = new float[maxNumSquads]; 
        friendlySquadX = new float[maxNumSquads];
        friendlySquadZ = new float[maxNumSquads]; 
        friendlySquadEndX = new float[maxNumSquads];
        friendlySquadEndZ = new float[maxNumSquads]; 
        friendlySquadFinalX = new float[maxNumSquads];
        friendlySquadFinalZ = new float[maxNumSquads];  
        friendlySquadGround = new float[maxNumSquads];
        friendlySquadAngle = new float[maxNumSquads];
        friendlySquadPathProgress = new float[maxNumSquads]; 
        friendlySquadSpeed = new int[maxNumSquads];
        friendlySquadOldSpeed = new int[maxNumSquads];
        friendlySquadGroup = new int[maxNumSquads];
        friendlyFightNum = new int[maxNumSquads];
        friendlyFightIcon = new int[maxNumSquads];
        friendlyObject = new GameObject[maxNumSquads];
        friendlyFightList = new int[maxNumSquads];
        friendlyFightDelay = new float[maxNumSquads];
        friendlySquadMovementFlag = new int[maxNumSquads];
        // linePoints holds 5 points and dragLinePoints holds 2.
        linePoints = new Vector2[5]; 
        dragLinePoints = new Vector2[2]; 
        deletedFriendlySquads = new int[maxNumSquads];
        deletedEnemySquads = new int[maxNumSquads];
        friendlyDeleteManTimer = new float[maxNumSquads]; 
        // The flag arrays are fixed at 40 entries, and flagCount at 13.
        flagX = new float[40];
        flagZ = new float[40];
        flagType = new int[40];
        flagMobile = new int[40];
        flagCount = new int[13];
        friendlyFlagsCount = new int[40];
        enemyFlagsCount = new int[40];
        friendlyGoalsCount = new int[40];
        enemyGoalsCount = new int[40];
        fileSortOrder = new int[200];
        missionSkill = new int[200];
        files = new string[200];
        lockedFiles = new int[200];
        campaignsBought = new int[100];
        campaignsUpdate = new int[100];
        
        // mapWidth is three units per tile column: 20 columns give 60.
        mapWidth = tilesX * 3; 
        directoryItem = new IUIListObject[200];
        
        // The quote array is sized to exactly the 28 entries assigned below. Adding a quote also
        // means raising numQuotes, or the new index throws IndexOutOfRangeException.
        int numQuotes = 28;
        quotes = new string[numQuotes];
        quotes[0] = "All warfare is based on deception. - Sun Tzu";
        quotes[1] = "Hold out baits to entice the enemy. - Sun Tzu";
        quotes[2] = "If your enemy is in superior strength, evade him. - Sun Tzu";
        quotes[3] = "Pretend to be weak, that your enemy may grow arrogant. - Sun Tzu";
        quotes[4] = "If your enemy's forces are united, separate them. - Sun Tzu";
        quotes[5] = "Attack your enemy where he is unprepared, appear where you are not expected. - Sun Tzu";
        quotes[6] = "Supreme excellence consists in breaking the enemy's resistance without fighting. - Sun Tzu";
        quotes[7] = "He will win who knows when to fight and when not to fight. - Sun Tzu";
        quotes[8] = "He will win who knows how to handle both superior and inferior forces. - Sun Tzu";
        quotes[9] = "The good fighters of old first put themselves beyond the possibility of defeat, and then waited for an opportunity of defeating the enemy. - Sun Tzu";
        quotes[10] = "To secure ourselves against defeat lies in our own hands, but the opportunity of defeating the enemy is provided by the enemy himself. - Sun Tzu";
        quotes[11] = "The victorious strategist only seeks battle after the victory has been won, whereas he who is destined to defeat first fights and afterwards looks for victory. - Sun Tzu";
        quotes[12] = "In all fighting, the direct method may be used for joining battle, but indirect methods will be needed in order to secure victory. - Sun Tzu";
        quotes[13] = "In battle, there are not more than two methods of attack - the direct and the indirect; yet these two in combination give rise to an endless series of maneuvers. - Sun Tzu";
        quotes[14] = "Whoever is first in the field and awaits the coming of the enemy, will be fresh for the fight; whoever is second in the field and has to hasten to battle will arrive exhausted. - Sun Tzu";
        quotes[15] = "The clever combatant imposes his will on the enemy,  but does not allow the enemy's will to be imposed on him. - Sun Tzu";
        quotes[16] = "Hence that general is skillful in attack whose opponent does not know what to defend; and he is skillful in defense whose opponent does not know what to attack. - Sun Tzu";
        quotes[17] = "He who can modify his tactics in relation to his opponent and thereby succeed in winning, may be called a heaven-born captain. - Sun Tzu";
        quotes[18] = "So in war, the way is to avoid what is strong and to strike at what is weak.  - Sun Tzu";
        quotes[19] = "The difficulty of tactical maneuvering consists in turning the devious into the direct, and misfortune into gain. - Sun Tzu";
        quotes[20] = "When you surround an army, leave an outlet free. Do not press a desperate foe too hard.  - Sun Tzu";
        quotes[21] = "Seize something which your opponent holds dear; then he will be amenable to your will.  - Sun Tzu";
        quotes[22] = "The enlightened ruler lays his plans well ahead. - Sun Tzu";
        quotes[23] = "Move not unless you see an advantage; use not your troops unless there is something to be gained; fight not unless the position is critical. - Sun Tzu";
        quotes[24] = "To subdue the enemy without fighting is the supreme excellence. - Sun Tzu";
        quotes[25] = "Enemy squads will usually try to attack the weakest squad that they see. Use this flaw to your advantage. - Talrerel Games";
        quotes[26] = "Take advantage of castles to gain more men. - Talrerel Games";
        quotes[27] = "Use your squad's ability to run sparingly. A running squad tires quickly. - Talrerel Games";
        
        // The rules are built as one string with a blank line between entries and are added below
        // as a single list item.
        rules = "* Some flags, crowns and gold can be carried and others cannot.\n\n";
        rules += "* A squad carrying a crown is twice as strong during a fight and can travel farther without tiring.\n\n";
        rules += "* A squad carrying gold is half as strong when fighting and tires faster when traveling.\n\n";
        rules += "* A squad on higher ground (hill or mountain) or in a castle will have an advantage when fighting.\n\n";
        rules += "* Squads fighting in water have a disadvantage.\n\n";
        rules += "* The side with the most men in a fight will have the advantage and lose the least number of men.\n\n";
        rules += "* Bring additional squads to a fight to increase your odds of winnig.\n\n";
        rules += "* When they have a choice, the enemy will try to fight the weakest squad that they see.\n\n";
        rules += "* Squads move half as fast through forest as they do fields.\n\n";
        rules += "* Squads move 1/4 as fast through hills as they do fields.\n\n";
        rules += "* Enemy squads can move faster in forest than your squads.\n\n";
        rules += "* Squads move 1/10 as fast through water and mountains as they do fields.\n\n";
        rules += "* In general, squads will lose men when crossing mountains and water. The amout of danger varies with each mission.\n\n";
        rules += "* Squads grow tired when moving. Stop a squad and its condition will improve (except in the desert, swamp and water). Squads in a village, city or castle improve faster.\n\n";
        rules += "* A squad will lose men if you force it to move when it is very tired.\n\n";
        rules += "* A squad with orders to run will grow tired quickly.\n\n";
        rules += "* Enemy squads are not seen when they are in the forest unless they are very close to one of your squads.\n\n";
        rules += "* Enemy squads are not seen in cities unless they are moving or very close to one of your squads.\n\n";
        rules += "* Men will be added to any squads inside a castle. If all squads in the castle are full, a new squad will be created.\n\n";
        rules += "* A castle will turn dark when it cannot supply any more men.\n\n";
        rules += "* If the castle is under siege, all squads in the castle will slowly lose condition and will stop gaining men. A castle is under siege when an opposing squad is near the castle walls. A castle will have a red tint when it is under siege.";
        // The notice text and its shadow both start empty.
        noticeText.Text = string.Empty;
        noticeTextShadow.Text = string.Empty;
        // The rules list is cleared first. Then the whole rules string becomes one item created
        // from introObj, with Data set to 0.
        rulesList.ClearList (true);
        myObject = rulesList.CreateItem (introObj, rules); 
        myObject .Data = 0;
        
        // Every friendly path position starts at -1 instead of the array default of 0.
        for(i=0; i<maxNumSquads; i++)
        {
            friendlySquadPathPosition[i] = -1;
        }

        // One tile object is created per cell in row-major order: j is the column plus
        // tilesStartX, and k counts rows down from tilesStartZ. Example with tilesX = 10,
        // tilesStartX = -5, tilesStartZ = 5: i = 23 is column 3, row 2, so j = -2 and k = 3, and
        // the tile is placed at (-3, 0, 2).
        for(i=0; i<totalSize; i++)
        {
            j = i % tilesX + tilesStartX;
            k = tilesStartZ - (i / tilesX);
            
            tileData[i] = 0;
            tileInstance = (GameObject)Object.Instantiate(tilePrefab);
            // Each tile is named after its index, so its cell can be found again from the object
            // name.
            tileInstance.name = i.ToString();
            tileInstance.transform.position = new Vector3(j-1,0.0F, k-1);
            // Each tile is turned 180 degrees about y and given the terrain material with a fixed
            // texture scale and offset. Reading renderer.material creates a separate material
            // instance for each tile, so these settings are made per tile.
            tileInstance.transform.Rotate(Vector3.up * 180); 
            tileInstance.renderer.material = terrain;
            tileInstance.renderer.material.SetTextureScale("_MainTex", new Vector2(1.2F, 1.2F));
            tileInstance.renderer.material.SetTextureOffset("_MainTex", new Vector2(.001F, .751F));
        }
        
        // All four corner entries of every tile are set to -1.
        for(i=0; i<totalSize*4; i++)
        {
            cornerData[i] = -1;   
        }  

        buttonDown = 7;

        // ReadOpponent and checkForCampaigns are called only after every array above is allocated
        // and every tile exists.
        ReadOpponent();

        checkForCampaigns();
        
        // The squad info widgets are moved to local z -19. Only z changes; x and y stay as set in
        // the scene.
        Vector3 sizeTextPos = squadSizeText.transform.localPosition;
        sizeTextPos.z = -19;
        squadSizeText.transform.localPosition = sizeTextPos;
        Vector3 sizeNumberPos = squadSizeNumber.transform.localPosition;
        sizeNumberPos.z = -19;
        squadSizeNumber.transform.localPosition = sizeNumberPos;
        Vector3 conditionBarPos = squadConditionBar.transform.localPosition;
        conditionBarPos.z = -19;
        squadConditionBar.transform.localPosition = conditionBarPos;
        Vector3 splitButtonPos = squadSplitButton.transform.localPosition;
        splitButtonPos.z = -19;
        squadSplitButton.transform.localPosition = splitButtonPos;
        Vector3 joinButtonPos = squadJoinButton.transform.localPosition;
        joinButtonPos.z = -19;
        squadJoinButton.transform.localPosition = joinButtonPos;
        
        timeSpeed = .4F;
        
        sizeText.Text = string.Empty;
        
        // The AudioSource must be on this GameObject. It is set to loop so a clip repeats until
        // stopped, and playOnAwake is turned off because playback is decided below.
        music = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
        music.loop = true;
        music.playOnAwake = false;
        music.volume = 1.0F;
        
        // LoadSettings runs before the toggles and music are set up, so they show playIntroMusic
        // and playGameMusic as it leaves them.
        LoadSettings();

        // The game music toggle shows playGameMusic, but only the intro music setting affects
        // playback here.
        introMusicToggle.SetToggleState(playIntroMusic);
        gameMusicToggle.SetToggleState(playGameMusic);

        // Any nonzero playIntroMusic starts MusicList[0], so MusicList must hold at least one
        // clip. With 0 the source is stopped.
        if(playIntroMusic != 0) {
            music.clip = MusicList[0]; //play menu music
            music.Play();
        }
        else
           music.Stop();

        //check purchases
        ((GoogleIABEventListener)googleScript.GetComponent(typeof(GoogleIABEventListener))).iapTrigger = 0;
        ((GoogleIABEventListener)googleScript.GetComponent(typeof(GoogleIABEventListener))).eventTrigger = 0;
        ((GoogleIABEventListener)googleScript.GetComponent(typeof(GoogleIABEventListener))).InitGoogle(); 

        // The store button is moved to local z -40 after the purchase listener has been reset and
        // initialized. Only its z changes.
        Vector3 storeButtonPos = storeButton.transform.localPosition;
        storeButtonPos.z = -40;
        storeButton.transform.localPosition = storeButtonPos;
        
    }
}

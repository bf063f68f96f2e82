using UnityEngine;

public partial class EditorGUIScript : MonoBehaviour
{
    public virtual void  Start ()
    {
        int gameAspect;
        int i;
        int j;
        int k;
        GameObject tileInstance;
        IUIListObject myObject;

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

        fogScript = (FogScript)GetComponent(typeof(FogScript));
        aiScript = (EnemyAIScript)GetComponent(typeof(EnemyAIScript));
        pathScript = (PathFinding)GetComponent(typeof(PathFinding));
        
        buttonsScript = GameObject.Find("ButtonsScript");
        googleScript = GameObject.Find("GoogleIABEventListener");
        
        screenCenterX = Screen.width /2;
        screenCenterY = Screen.height /2;
        
        if(Screen.dpi == 0)
            screenWidth = 5.0F;
        else
            screenWidth = Screen.width / Screen.dpi;
            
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
        
        this.gameAspect = gameAspect;
        
        this.loadPanelX = -5.0F;
        this.introPanelX = 1.41F;
        this.introHelpX = .75F;
        this.gamePanelX = -1.35F;
        zoomStart = this.camera.orthographicSize = uiCamera.orthographicSize = aspectSize[gameAspect]; 
        float cameraXAdj = aspectX[gameAspect];
        Vector3 cameraPos = this.transform.position; 
        cameraPos.x = cameraXAdj; 
        this.transform.position = cameraPos;
        float cameraZAdj = aspectZ[gameAspect];
        Vector3 cameraPos2 = this.transform.position; 
        cameraPos2.z = cameraZAdj; 
        this.transform.position = cameraPos2;
        titlePanel.transform.localScale = new Vector3(1.0F, 1.0F, titleScaleZ[gameAspect]);
        float titleXAdj = titleX[gameAspect];
        Vector3 titlePos = titlePanel.transform.position;
        titlePos.x = titleXAdj;
        titlePanel.transform.position = titlePos;
        float titleZAdj = titleZ[gameAspect];
        Vector3 titlePos2 = titlePanel.transform.position;
        titlePos2.z = titleZAdj;
        titlePanel.transform.position = titlePos2;
        leftPanel.transform.localScale = new Vector3(aspectButtonXSize[gameAspect], 1.0F, aspectButtonZSize[gameAspect]);
        float buttonXAdj = aspectLButtonX[gameAspect];
        Vector3 leftPos = leftPanel.transform.position;
        leftPos.x = buttonXAdj;
        leftPanel.transform.position = leftPos;
        float buttonZAdj = aspectButtonZ[gameAspect];
        Vector3 leftPosL = leftPanel.transform.localPosition;
        leftPosL.z = buttonZAdj; 
        leftPanel.transform.localPosition = leftPosL;
        rightPanel.transform.localScale = new Vector3(aspectButtonXSize[gameAspect], 1.0F, aspectButtonZSize[gameAspect]);
        buttonXAdj = aspectRButtonX[gameAspect];
        Vector3 rightPos = rightPanel.transform.position;
        rightPos.x = buttonXAdj;
        rightPanel.transform.position = rightPos;
        buttonZAdj = aspectButtonZ[gameAspect];
        Vector3 rightPosL = rightPanel.transform.localPosition;
        rightPosL.z = buttonZAdj; 
        rightPanel.transform.localPosition = rightPosL;
        groupTextPanel.transform.localScale = new Vector3(textPanelXSize[gameAspect], 1.0F, 1.0F);
        moveTextPanel.transform.localScale = new Vector3(textPanelXSize[gameAspect], 1.0F, 1.0F);
        float textPanelXAdj = textPanelX[gameAspect];
        Vector3 groupTextPos = groupTextPanel.transform.localPosition;
        groupTextPos.x = textPanelXAdj;
        groupTextPanel.transform.localPosition = groupTextPos;
        textPanelXAdj = textPanelX[gameAspect];
        Vector3 moveTextPos = moveTextPanel.transform.localPosition;
        moveTextPos.x = textPanelXAdj;
        moveTextPanel.transform.localPosition = moveTextPos;
        this.fightPanelZ = 1.59F;
        if(gameAspect == 0)
        {
            float loadPanelYScale = 1.17F;
            Vector3 loadYScale = loadPanel.transform.localScale;
            loadYScale.y = loadPanelYScale;
            loadPanel.transform.localScale = loadYScale;
            float loadPanelZ = 2.9F;
            Vector3 loadPos = loadPanel.transform.position;
            loadPos.z = loadPanelZ;
            loadPanel.transform.position = loadPos;
            float aboutPanelX = 1.05F;
            Vector3 yScale = aboutPanel.transform.localScale;
            yScale.x = aboutPanelX;
            aboutPanel.transform.localScale = yScale;
            float aboutPanelZ = 0.88F;
            Vector3 yScale1 = aboutPanel.transform.localScale;
            yScale1.z = aboutPanelZ;
            aboutPanel.transform.localScale = yScale1;
            int aboutPanelZ2 = 0;
            Vector3 aboutPos = aboutPanel.transform.position;
            aboutPos.z = aboutPanelZ2;
            aboutPanel.transform.position = aboutPos;
            float introPanelZ = .9F;
            Vector3 zScale = introPanel.transform.localScale;
            zScale.z = introPanelZ;
            introPanel.transform.localScale = zScale;
            float introPanelZ1 = .3F;
            Vector3 zScale1 = introPanel.transform.position;
            zScale1.z = introPanelZ1;
            introPanel.transform.position = zScale1;
            float loadPanelHelpZ = .9F;
            Vector3 zScale2 = loadPanelHelp.transform.localScale;
            zScale2.z = loadPanelHelpZ;
            loadPanelHelp.transform.localScale = zScale2;
            float loadPanelHelpZ1 = .3F;
            Vector3 zPos = loadPanelHelp.transform.position;
            zPos.z = loadPanelHelpZ1;
            loadPanelHelp.transform.position = zPos;
            float introPanelHelpZ = .9F;
            Vector3 zScale4 = introPanelHelp.transform.localScale;
            zScale4.z = introPanelHelpZ;
            introPanelHelp.transform.localScale = zScale4;
            float introPanelHelpZ1 = .3F;
            Vector3 zPos2 = introPanelHelp.transform.position;
            zPos2.z = introPanelHelpZ1;
            introPanelHelp.transform.position = zPos2;
            float howToPlayPanelZ = .9F;
            Vector3 zScale3 = howToPlayPanel.transform.localScale;
            zScale3.z = howToPlayPanelZ;
            howToPlayPanel.transform.localScale = zScale3;
            float howToPlayPanelZ1 = .3F;
            Vector3 zPos3 = howToPlayPanel.transform.position;
            zPos3.z = howToPlayPanelZ1;
            howToPlayPanel.transform.position = zPos3;
            float tipsPanelZ = .9F;
            Vector3 zScale5 = tipsPanel.transform.localScale;
            zScale5.z = tipsPanelZ;
            tipsPanel.transform.localScale = zScale5;
            float tipsPanelZ1 = .3F;
            Vector3 zPos4 = tipsPanel.transform.position;
            zPos4.z = tipsPanelZ1;
            tipsPanel.transform.position = zPos4;
            float rulesPanelZ = .9F;
            Vector3 zScale6 = rulesPanel.transform.localScale;
            zScale6.z = rulesPanelZ;
            rulesPanel.transform.localScale = zScale6;
            float rulesPanelZ1 = .3F;
            Vector3 zPos5 = rulesPanel.transform.position;
            zPos5.z = rulesPanelZ1;
            rulesPanel.transform.position = zPos5;
            float panelZ = .9F;
            Vector3 zScale7 = storePanel.transform.localScale;
            zScale7.z = panelZ;
            storePanel.transform.localScale = zScale7;
            float zPos6 = .3F;
            Vector3 pos = storePanel.transform.position;
            pos.z = zPos6;
            storePanel.transform.position = pos;
            float zPos7 = -1.0F;
            Vector3 pos1 = mainHelpPanel.transform.position;
            pos1.z = zPos7;
            mainHelpPanel.transform.position = pos1;
            float zScale8 = .9F;
            Vector3 scale = mainHelpPanel.transform.localScale;
            scale.z = zScale8;
            mainHelpPanel.transform.localScale = scale;
        }
        if(gameAspect == 2)
        {
            float introPanelZ = 1.02F;
            Vector3 zScale = introPanel.transform.localScale;
            zScale.z = introPanelZ;
            introPanel.transform.localScale = zScale;
            float introPanelZ1 = .05F;
            Vector3 zPos = introPanel.transform.position;
            zPos.z = introPanelZ1;
            introPanel.transform.position = zPos;
            float introPanelX = 1.02F;
            Vector3 xScale = introPanel.transform.localScale;
            xScale.x = introPanelX;
            introPanel.transform.localScale = xScale;
            this.introPanelX = 1.0F;
            float introPanelHelpX = 1.02F;
            Vector3 xScale1 = introPanelHelp.transform.localScale;
            xScale1.x = introPanelHelpX;
            introPanelHelp.transform.localScale = xScale1;
            float introPanelHelpZ = 1.02F;
            Vector3 zScale2 = introPanelHelp.transform.localScale;
            zScale2.z = introPanelHelpZ;
            introPanelHelp.transform.localScale = zScale2;
            float introPanelHelpZ1 = .1F;
            Vector3 zPos2 = introPanelHelp.transform.position;
            zPos2.z = introPanelHelpZ1;
            introPanelHelp.transform.position = zPos2;
            this.introHelpX = .25F;
            float gamePanelX = .88F;
            Vector3 xScale2 = gamePanel.transform.localScale;
            xScale2.x = gamePanelX;
            gamePanel.transform.localScale = xScale2;
            float gamePanelZ = 1.2F;
            Vector3 zScale3 = gamePanel.transform.localScale;
            zScale3.z = gamePanelZ;
            gamePanel.transform.localScale = zScale3;
            int gamePanelZ1 = 2;
            Vector3 gamePos = gamePanel.transform.position;
            gamePos.z = gamePanelZ1;
            gamePanel.transform.position = gamePos;
            this.gamePanelX = -1.1F;
            float zScale4 = .92F;
            Vector3 zScale5 = joinPanelHelp.transform.localScale;
            zScale5.x = zScale4;
            joinPanelHelp.transform.localScale = zScale5;
        }
        if(gameAspect == 3)
        {
            //ipad    
            float howPlayPanelX = .94F;
            Vector3 xScale = howToPlayPanel.transform.localScale;
            xScale.x = howPlayPanelX;
            howToPlayPanel.transform.localScale = xScale;
            int howPlayPanelZ = 0;
            Vector3 zPos = howToPlayPanel.transform.position;
            zPos.z = howPlayPanelZ;
            howToPlayPanel.transform.position = zPos;
            float loadPanelX = 1.17F;
            Vector3 xScale1 = loadPanel.transform.localScale;
            xScale1.x = loadPanelX;
            loadPanel.transform.localScale = xScale1;
            float loadPanelY = 1.35F;
            Vector3 yScale = loadPanel.transform.localScale;
            yScale.y = loadPanelY;
            loadPanel.transform.localScale = yScale;
            float loadPanelZ = 3.2F;
            Vector3 zPos1 = loadPanel.transform.position;
            zPos1.z = loadPanelZ;
            loadPanel.transform.position = zPos1;
            this.loadPanelX = -4.35F;
            float aboutPanelZ = 1.05F;
            Vector3 zScale = aboutPanel.transform.localScale;
            zScale.z = aboutPanelZ;
            aboutPanel.transform.localScale = zScale;
            float aboutPanelZ1 = -.3F;
            Vector3 zPos2 = aboutPanel.transform.position;
            zPos2.z = aboutPanelZ1;
            aboutPanel.transform.position = zPos2;
            float aboutPanelX = .95F;
            Vector3 xScale2 = aboutPanel.transform.localScale;
            xScale2.x = aboutPanelX;
            aboutPanel.transform.localScale = xScale2;
            float introPanelZ = 1.05F;
            Vector3 zScale1 = introPanel.transform.localScale;
            zScale1.z = introPanelZ;
            introPanel.transform.localScale = zScale1;
            int introPanelZ1 = 0;
            Vector3 zPos3 = introPanel.transform.position;
            zPos3.z = introPanelZ1;
            introPanel.transform.position = zPos3;
            float introPanelX = .95F;
            Vector3 xScale3 = introPanel.transform.localScale;
            xScale3.x = introPanelX;
            introPanel.transform.localScale = xScale3;
            this.introPanelX = 1.0F;
            float introPanelHelpX = .95F;
            Vector3 xScale4 = introPanelHelp.transform.localScale;
            xScale4.x = introPanelHelpX;
            introPanelHelp.transform.localScale = xScale4;
            float introPanelHelpZ = 1.03F;
            Vector3 zScale2 = introPanelHelp.transform.localScale;
            zScale2.z = introPanelHelpZ;
            introPanelHelp.transform.localScale = zScale2;
            float introPanelHelpZ1 = -.2F;
            Vector3 zPos4 = introPanelHelp.transform.position;
            zPos4.z = introPanelHelpZ1;
            introPanelHelp.transform.position = zPos4;
            this.introHelpX = .25F;
            float squadPanelHelpX = .92F;
            Vector3 xScale5 = squadPanelHelp.transform.localScale;
            xScale5.x = squadPanelHelpX;
            squadPanelHelp.transform.localScale = xScale5;
            float gamePanelX = .88F;
            Vector3 xScale6 = gamePanel.transform.localScale;
            xScale6.x = gamePanelX;
            gamePanel.transform.localScale = xScale6;
            float gamePanelZ = 1.2F;
            Vector3 zScale3 = gamePanel.transform.localScale;
            zScale3.z = gamePanelZ;
            gamePanel.transform.localScale = zScale3;
            int gamePanelZ1 = 2;
            Vector3 gPos = gamePanel.transform.position;
            gPos.z = gamePanelZ1;
            gamePanel.transform.position = gPos;
            this.gamePanelX = -1.1F;
            float zScale4 = .96F;
            Vector3 zScale5 = tipsPanel.transform.localScale;
            zScale5.z = zScale4;
            tipsPanel.transform.localScale = zScale5;
            float xScale7 = .95F;
            Vector3 xScale8 = tipsPanel.transform.localScale;
            xScale8.x = xScale7;
            tipsPanel.transform.localScale = xScale8;
            float xScale9 = .93F;
            Vector3 xScale10 = rulesPanel.transform.localScale;
            xScale10.x = xScale9;
            rulesPanel.transform.localScale = xScale10;
            float xScale11 = .93F;
            Vector3 xScale12 = storePanel.transform.localScale;
            xScale12.x = xScale11;
            storePanel.transform.localScale = xScale12;
            float xScale13 = .92F;
            Vector3 scale = mainHelpPanel.transform.localScale;
            scale.x = xScale13;
            mainHelpPanel.transform.localScale = scale;
            float zPos5 = -1.0F;
            Vector3 pos = mainHelpPanel.transform.position;
            pos.z = zPos5;
            mainHelpPanel.transform.position = pos;
            float xScale14 = .92F;
            Vector3 xScale15 = joinPanelHelp.transform.localScale;
            xScale15.x = xScale14;
            joinPanelHelp.transform.localScale = xScale15;
        }
        if(gameAspect == 4)
        {
            //5:4 
            float howPlayPanelX = .94F;
            Vector3 xScale = howToPlayPanel.transform.localScale;
            xScale.x = howPlayPanelX;
            howToPlayPanel.transform.localScale = xScale;
            float howPlayPanelZ = -1.0F;
            Vector3 zPos1 = howToPlayPanel.transform.position;
            zPos1.z = howPlayPanelZ;
            howToPlayPanel.transform.position = zPos1;
            float loadPanelX = 1.2F;
            Vector3 xScale1 = loadPanel.transform.localScale;
            xScale1.x = loadPanelX;
            loadPanel.transform.localScale = xScale1;
            float loadPanelY = 1.5F;
            Vector3 yScale = loadPanel.transform.localScale;
            yScale.y = loadPanelY;
            loadPanel.transform.localScale = yScale;
            float loadPanelZ = 3.9F;
            Vector3 zPos2 = loadPanel.transform.position;
            zPos2.z = loadPanelZ;
            loadPanel.transform.position = zPos2;
            this.loadPanelX = -4.5F;
            float aboutPanelZ = 1.15F;
            Vector3 zScale2 = aboutPanel.transform.localScale;
            zScale2.z = aboutPanelZ;
            aboutPanel.transform.localScale = zScale2;
            int aboutPanelZ1 = -1;
            Vector3 zPos3 = aboutPanel.transform.position;
            zPos3.z = aboutPanelZ1;
            aboutPanel.transform.position = zPos3;
            float loadPanelHelpZ = 1.15F;
            Vector3 zScale4 = loadPanelHelp.transform.localScale;
            zScale4.z = loadPanelHelpZ;
            loadPanelHelp.transform.localScale = zScale4;
            float loadPanelHelpX = .95F;
            Vector3 xScale2 = loadPanelHelp.transform.localScale;
            xScale2.x = loadPanelHelpX;
            loadPanelHelp.transform.localScale = xScale2;
            float loadPanelHelpZ1 = -.65F;
            Vector3 zPos4 = loadPanelHelp.transform.position;
            zPos4.z = loadPanelHelpZ1;
            loadPanelHelp.transform.position = zPos4;
            float introPanelZ = 1.15F;
            Vector3 zScale6 = introPanel.transform.localScale;
            zScale6.z = introPanelZ;
            introPanel.transform.localScale = zScale6;
            float introPanelX = .95F;
            Vector3 xScale3 = introPanel.transform.localScale;
            xScale3.x = introPanelX;
            introPanel.transform.localScale = xScale3;
            float introPanelZ1 = -.65F;
            Vector3 zPos5 = introPanel.transform.position;
            zPos5.z = introPanelZ1;
            introPanel.transform.position = zPos5;
            this.introPanelX = 1.0F;
            float introPanelHelpX = .95F;
            Vector3 xScale4 = introPanelHelp.transform.localScale;
            xScale4.x = introPanelHelpX;
            introPanelHelp.transform.localScale = xScale4;
            float introPanelHelpZ = 1.14F;
            Vector3 zScale8 = introPanelHelp.transform.localScale;
            zScale8.z = introPanelHelpZ;
            introPanelHelp.transform.localScale = zScale8;
            float introPanelHelpZ1 = -.6F;
            Vector3 zPos6 = introPanelHelp.transform.position;
            zPos6.z = introPanelHelpZ1;
            introPanelHelp.transform.position = zPos6;
            this.introHelpX = .25F;
            float gamePanelX = .9F;
            Vector3 xScale5 = gamePanel.transform.localScale;
            xScale5.x = gamePanelX;
            gamePanel.transform.localScale = xScale5;
            float tipsPanelZ = 1.18F;
            Vector3 zScale10 = tipsPanel.transform.localScale;
            zScale10.z = tipsPanelZ;
            tipsPanel.transform.localScale = zScale10;
            float tipsPanelZ1 = -.8F;
            Vector3 zPos7 = tipsPanel.transform.position;
            zPos7.z = tipsPanelZ1;
            tipsPanel.transform.position = zPos7;
            float squadPanelX = .92F;
            Vector3 xScale6 = squadPanelHelp.transform.localScale;
            xScale6.x = squadPanelX;
            squadPanelHelp.transform.localScale = xScale6;
            this.gamePanelX = -1.1F;
            float zScale12 = .96F;
            Vector3 zScale14 = tipsPanel.transform.localScale;
            zScale14.z = zScale12;
            tipsPanel.transform.localScale = zScale14;
            float xScale7 = .96F;
            Vector3 xScale10 = tipsPanel.transform.localScale;
            xScale10.x = xScale7;
            tipsPanel.transform.localScale = xScale10;
            float xScale11 = .95F;
            Vector3 xScale12 = rulesPanel.transform.localScale;
            xScale12.x = xScale11;
            rulesPanel.transform.localScale = xScale12;
            float xScale13 = .95F;
            Vector3 xScale14 = storePanel.transform.localScale;
            xScale14.x = xScale13;
            storePanel.transform.localScale = xScale14;
            float xScale15 = .92F;
            Vector3 scale = mainHelpPanel.transform.localScale;
            scale.x = xScale15;
            mainHelpPanel.transform.localScale = scale;
            float zScale16 = .92F;
            Vector3 zScale17 = joinPanelHelp.transform.localScale;
            zScale17.x = zScale16;
            joinPanelHelp.transform.localScale = zScale17;
        }
        if(gameAspect > 2)
        {
            float xPos = -8.0F;
            Vector3 pos1 = menPanel.transform.position;
            pos1.x = xPos;
            menPanel.transform.position = pos1;
        }
        if(gameAspect == 0)
        {
            titlePanel.transform.Translate(0, 0, -1);
        }
        cameraMaxX.x = Screen.width + 5;
        cameraMaxZ = this.camera.WorldToScreenPoint(new Vector3(0, 0, 8));
        if(cameraMaxZ.y > Screen.height)
            cameraMaxZ.y = Screen.height;
        cameraMinX = this.camera.WorldToScreenPoint(new Vector3(-13, 0, 0));
        if(cameraMinX.x < 0)
            cameraMinX = new Vector3(0, 0, 0);
        cameraMinZ = this.camera.WorldToScreenPoint(new Vector3(0, 0, -8));
        int offsetPixels = (int)(cameraMaxX.x*.015f);
        Vector3 screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(cameraMinX.x+(offsetPixels*.2f),0 , this.camera.nearClipPlane));
        this.moveLeftLimit = screenWorldPoint.x; 
        screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(cameraMaxX.x-(offsetPixels*.2f),0 , this.camera.nearClipPlane));
        this.moveRightLimit = screenWorldPoint.x;
        screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(0, cameraMinZ.y+(offsetPixels*3), this.camera.nearClipPlane));
        this.moveBottomLimit = screenWorldPoint.z; 
        screenWorldPoint = this.camera.ScreenToWorldPoint(new Vector3(0, cameraMaxZ.y-offsetPixels, this.camera.nearClipPlane));
        this.moveTopLimit = screenWorldPoint.z;
        
        totalSize = tilesX * tilesZ;
       
        tileData = new int[totalSize];
        castles = new int[totalSize];
        siegeData = new int[totalSize];
        oldSiegeData = new int[totalSize];
        castleCount = new int[totalSize];
        cornerData = new int[totalSize * 4];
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
        directories = new string[100];
        storeFile = new string[100];
        played = new int[100];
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
        linePoints = new Vector2[5]; 
        dragLinePoints = new Vector2[2]; 
        deletedFriendlySquads = new int[maxNumSquads];
        deletedEnemySquads = new int[maxNumSquads];
        friendlyDeleteManTimer = new float[maxNumSquads]; 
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
        
        mapWidth = tilesX * 3; 
        directoryItem = new IUIListObject[200];
        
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
        noticeText.Text = string.Empty;
        noticeTextShadow.Text = string.Empty;
        rulesList.ClearList (true);
        myObject = rulesList.CreateItem (introObj, rules); 
        myObject .Data = 0;
        
        for(i=0; i<maxNumSquads; i++)
        {
            friendlySquadPathPosition[i] = -1;
        }

        for(i=0; i<totalSize; i++)
        {
            j = i % tilesX + tilesStartX;
            k = tilesStartZ - (i / tilesX);
            
            tileData[i] = 0;
            tileInstance = (GameObject)Object.Instantiate(tilePrefab);
            tileInstance.name = i.ToString();
            tileInstance.transform.position = new Vector3(j-1,0.0F, k-1);
            tileInstance.transform.Rotate(Vector3.up * 180); 
            tileInstance.renderer.material = terrain;
            tileInstance.renderer.material.SetTextureScale("_MainTex", new Vector2(1.2F, 1.2F));
            tileInstance.renderer.material.SetTextureOffset("_MainTex", new Vector2(.001F, .751F));
        }
        
        for(i=0; i<totalSize*4; i++)
        {
            cornerData[i] = -1;   
        }  

        buttonDown = 7;

        ReadOpponent();

        checkForCampaigns();
        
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
        
        music = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
        music.loop = true;
        music.playOnAwake = false;
        music.volume = 1.0F;
        
        LoadSettings();

        introMusicToggle.SetToggleState(playIntroMusic);
        gameMusicToggle.SetToggleState(playGameMusic);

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

        Vector3 storeButtonPos = storeButton.transform.localPosition;
        storeButtonPos.z = -40;
        storeButton.transform.localPosition = storeButtonPos;
        
    }
}

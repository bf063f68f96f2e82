using UnityEngine;
using System;

[System.Serializable]
public partial class EditorGUIScript : MonoBehaviour
{

    /// <summary>
    /// Private and without SerializeField, so Unity never saves it. Every load starts from this 1,
    /// unlike the public ints below, whose scene values replace their initializers.
    /// </summary>
    private int currentVersion = 1;

    // which aspect buttons to show
    public int toolbarInt;
    /// <summary>
    /// Public, so Unity serializes it. A value saved on the scene or prefab replaces this 9, and
    /// changing the 9 here leaves existing scenes with their stored value.
    /// </summary>
    public int myControls = 9;

    /// <summary>
    /// Public like myControls, so the value stored with the scene wins over this 1.
    /// </summary>
    public int showQuote = 1;

    // the square that the army is on
    public GameObject pathSquare;
    /// <summary>
    /// Public references are set on the object in the editor. Any left unassigned are null at
    /// runtime.
    /// </summary>
    public GameObject destinationSquare;
    public GameObject dragDestinationSquare;

    // the in app purchase manager has loaded
    [System.NonSerialized]
    internal int iapLoaded;

    // currently buying
    [System.NonSerialized]
    internal int buttonDown = -1;

    // the download store number
    [System.NonSerialized]
    internal int downloadStore = -1;

    // the files
    private string[] files;

    // campaigns that need to be updated
    private int[] campaignsUpdate;

    // the directories items

    [System.NonSerialized]
    internal string[] directories;

    // the played campaigns
    private int[] played;

    // locked files
    [System.NonSerialized]
    internal int[] lockedFiles;

    // the directories length
    private int directoriesLength;

    // the selected directory
    [System.NonSerialized]
    internal int selectedDirectory;

    // the scroll view vector point
    private Vector2 scrollViewVector = Vector2.zero;

    // the scroll view vector2 point
    private Vector2 scrollViewVector2 = Vector2.zero;

    // show squares button
    private bool squaresButton = true;

    // the file sort order
    private int[] fileSortOrder;

    // the mission skill
    private int[] missionSkill;

    // play / pause
    [System.NonSerialized]
    internal bool paused;

    // the time speed
    private float timeSpeed;

    // join squad
    private int joinSquad = -1;

    // the tap timer
    private float tapTimer;

    // the download timer
    private float downloadTimer;

    // show join
    private int showSquads;

    // opponent human or ai
    [System.NonSerialized]
    internal int opponent;

    // my runtime
    private int myRuntime;

    // campaign code
    private int campaignCode;

    // the terrain material
    public Material terrain;

    // the pieces material
    public Material pieces;

    // the tile prefab
    public GameObject tilePrefab;

    // the forest side prefab
    public GameObject forestSidePrefab;

    // the squad prefab
    public GameObject squadPrefab;

    // the flag prefab
    public GameObject flagPrefab;

    // the corner prefabs
    public GameObject[] cornerPrefabs;

    // the max map size
    public int tilesX = 28;

    // the max map size
    public int tilesZ = 16;

    // the tile starting X value
    public int tilesStartX = -12;

    // the tile starting Z value
    public int tilesStartZ = 8;

    // the max number of squads
    public int maxNumSquads = 100;

    // the num of path squares
    public int numPathSquares;

    // the total size
    [System.NonSerialized]
    internal int totalSize;

    // the tile data
    [System.NonSerialized]
    internal int[] tileData;

    // the castle data
    private int[] castles;

    // the corner data
    [System.NonSerialized]
    internal int[] cornerData;

    // the siege data
    [System.NonSerialized]
    internal int[] siegeData;

    // old siege data
    private int[] oldSiegeData;

    // the castle count
    [System.NonSerialized]
    internal int[] castleCount;

    // the flag data
    // 1 flag count
    [System.NonSerialized]
    internal int numFlags;

    // 2 friendly squads
    [System.NonSerialized]
    internal int numFriendlySquads;

    /// <summary>
    /// None of these arrays has an initializer, so each is null until it is allocated, and indexing
    /// one before that throws a NullReferenceException. Internal lets other classes in the same
    /// assembly reach them, and NonSerialized keeps Unity from saving them.
    /// </summary>
    [System.NonSerialized]
    internal int[] friendlySquadSize;

    [System.NonSerialized]
    internal float[] friendlySquadCondition;

    [System.NonSerialized]
    internal int[] friendlySquadFlagAttach;

    [System.NonSerialized]
    internal float[] friendlySquadX;

    [System.NonSerialized]
    internal float[] friendlySquadZ;

    [System.NonSerialized]
    internal int[] deletedFriendlySquads;

    [System.NonSerialized]
    internal int[] friendlySquadPaths;

    [System.NonSerialized]
    internal int[] friendlySquadPathSize;

    [System.NonSerialized]
    internal int[] friendlySquadPathPosition;

    /// <summary>
    /// Private, unlike the internal enemySquadStartX and enemySquadStartZ. Only code in this
    /// partial class can read or write the friendly start positions.
    /// </summary>
    private float[] friendlySquadStartX;

    private float[] friendlySquadStartZ;

    [System.NonSerialized]
    internal float[] friendlySquadEndX;

    [System.NonSerialized]
    internal float[] friendlySquadEndZ;

    [System.NonSerialized]
    internal float[] friendlySquadFinalX;

    [System.NonSerialized]
    internal float[] friendlySquadFinalZ;

    /// <summary>
    /// The same split holds here. Friendly ground, angle and path progress are private, while the
    /// enemy versions are internal.
    /// </summary>
    private float[] friendlySquadGround;

    private float[] friendlySquadAngle;

    private float[] friendlySquadPathProgress;

    /// <summary>
    /// The friendly set has friendlySquadGroup, friendlySquadOldSpeed and
    /// friendlySquadMovementFlag, and the enemy set has no match for any of them.
    /// </summary>
    private int[] friendlySquadGroup;

    [System.NonSerialized]
    internal int[] friendlySquadSpeed;

    [System.NonSerialized]
    internal int[] friendlySquadOldSpeed;

    /// <summary>
    /// The friendly delete timer, fight fields and objects are private, while enemyDeleteManTimer,
    /// enemyFightNum, enemyFightIcon, enemyFightDelay and enemyObject are internal. Code outside
    /// this class can reach only the enemy side.
    /// </summary>
    private float[] friendlyDeleteManTimer;

    private int[] friendlyFightNum;

    private int[] friendlyFightIcon;

    private float[] friendlyFightDelay;

    private int[] friendlySquadMovementFlag;

    private GameObject[] friendlyObject;

    // 3 enemy squads
    [System.NonSerialized]
    internal int numEnemySquads;

    /// <summary>
    /// Like the friendly arrays, these are null until allocated. The enemy set adds fields with no
    /// friendly match: enemyResting, enemySquadAggressive, enemySquadReserve, enemySquadSight,
    /// enemySquadGoal, enemySquadVisible and enemyFinalGoal.
    /// </summary>
    [System.NonSerialized]
    internal int[] enemySquadSize;

    [System.NonSerialized]
    internal int[] enemySquadFlagAttach;

    [System.NonSerialized]
    internal float[] enemySquadX;

    [System.NonSerialized]
    internal float[] enemySquadZ;

    [System.NonSerialized]
    internal float[] enemySquadCondition;

    [System.NonSerialized]
    internal int[] enemyResting;

    [System.NonSerialized]
    internal int[] enemySquadAggressive;

    [System.NonSerialized]
    internal int[] enemySquadReserve;

    [System.NonSerialized]
    internal int[] enemySquadSight;

    [System.NonSerialized]
    internal int[] enemySquadGoal;

    [System.NonSerialized]
    internal int[] enemySquadSpeed;

    [System.NonSerialized]
    internal int[] deletedEnemySquads;

    [System.NonSerialized]
    internal int[] enemySquadPaths;

    [System.NonSerialized]
    internal int[] enemySquadPathSize;

    [System.NonSerialized]
    internal int[] enemySquadPathPosition;

    [System.NonSerialized]
    internal int[] enemySquadVisible;

    [System.NonSerialized]
    internal float[] enemySquadStartX;

    [System.NonSerialized]
    internal float[] enemySquadStartZ;

    [System.NonSerialized]
    internal float[] enemySquadEndX;

    [System.NonSerialized]
    internal float[] enemySquadEndZ;

    [System.NonSerialized]
    internal float[] enemySquadFinalX;

    [System.NonSerialized]
    internal float[] enemySquadFinalZ;

    [System.NonSerialized]
    internal float[] enemySquadGround;

    [System.NonSerialized]
    internal float[] enemySquadAngle;

    [System.NonSerialized]
    internal float[] enemySquadPathProgress;

    [System.NonSerialized]
    internal float[] enemyDeleteManTimer;

    [System.NonSerialized]
    internal GameObject[] enemyObject;

    [System.NonSerialized]
    internal int[] enemyFightNum;

    [System.NonSerialized]
    internal int[] enemyFightIcon;

    [System.NonSerialized]
    internal int[] enemyFinalGoal;

    // 4 fight list
    [System.NonSerialized]
    internal int[] friendlyFightList;

    // 5 enemy fight list
    [System.NonSerialized]
    internal int[] enemyFightList;

    /// <summary>
    /// Internal, while friendlyFightDelay is private.
    /// </summary>
    [System.NonSerialized]
    internal float[] enemyFightDelay;

    // fight count
    private int fightCount;

    // 6 flag X
    [System.NonSerialized]
    internal float[] flagX;

    // 7 flag Z
    [System.NonSerialized]
    internal float[] flagZ;

    // 8 flag type. 0=friendly 1=enemy 2=independant 3=home 4=goal
    [System.NonSerialized]
    internal int[] flagType;

    // 9 flag movable 0=nomove 1=canmove 2=squad 3=neutral
    [System.NonSerialized]
    internal int[] flagMobile;

    // the flag count
    private int[] flagCount;

    //the limit on number of friendly and enemy flags
    private int[] friendlyFlagsCount;
    /// <summary>
    /// Enemy flags and friendly and enemy goals each get their own array, separate from
    /// friendlyFlagsCount.
    /// </summary>
    private int[] enemyFlagsCount;
    private int[] friendlyGoalsCount;
    private int[] enemyGoalsCount;

    private float tslider = 3;

    // the num of corners
    private int numCorners;

    // the num of sides
    private int numSides;

    // 11 the map width
    [System.NonSerialized]
    internal int mapWidth;

    // the number of friendly men
    private int numFriendlyMen;

    // the number of enemy men
    [System.NonSerialized]
    internal int numEnemyMen;

    // the drag x
    [System.NonSerialized]
    internal float dragX;

    // the drag z
    private float dragZ;

    // the zoom z
    private float zoomZ;

    // the last zoom z
    private float lastZoomZ;

    // the map scroll
    private float mapScrollX;

    // the map scroll z
    private float mapScrollZ;

    // the camera scroll X
    private float cameraScrollX;

    // the camera scroll z
    private float cameraScrollZ;

    // the camera max x
    private Vector3 cameraMaxX;

    // the camera max z
    private Vector3 cameraMaxZ;

    // the camera min x
    private Vector3 cameraMinX;

    // the camera min z
    private Vector3 cameraMinZ;

    // the zoom start
    private float zoomStart;

    // the zoom center x
    private float zoomCenterX;

    // the zoom center y
    private float zoomCenterY;

    // the screen center x
    private float screenCenterX;

    // the screen center y
    private float screenCenterY;

    // selected mission
    private int selectedMission;

    // the directory item
    private IUIListObject[] directoryItem;

    // the selected squad
    [System.NonSerialized]
    internal int selectedSquad = -1;

    // the new selected squad
    [System.NonSerialized]
    internal int newSelectedSquad = -1;

    /// <summary>
    /// Public and therefore serialized, unlike the internal NonSerialized selectedSquad and
    /// newSelectedSquad. A value stored with the scene replaces the -1 given here, so the three
    /// need not start equal.
    /// </summary>
    public int realSelectedSquad = -1;

    // the selected squad size
    private float selectedSquadSize;

    // the selected squad range
    private float selectedSquadRange;

    // the selected squad orders
    private float selectedSquadOrders;

    // the file name
    private string fileName = string.Empty;

    // the intro text
    private string introText = string.Empty;

    // the rules text
    private string rules = string.Empty;

    // the terrainU
    private float[] terrainU = new float[]
            {
                0.125f, 0f, .75f, 0f ,0.5f, 0.25f, 0.25f, 0, .75f, 0.5f, 0.125f
            };

    // the terrainV
    private float[] terrainV = new float[]
            {
                0.875f, 0.75f, .50f, .875f, .50f, .75f, .50f, .50f, .75f, .75f, .75f
            };

    // flag U
    private float[] flagU = new float[]
            {
                0.625f, 0.5f, 0.375f, 0.25f, 0.125f, 0f
            };

    // flagV
    private float[] flagV = new float[]
            {
                0.125f, 0.125f, 0.125f, 0.125f, 0.125f, 0.126f
            };

    // Friendly Left
    private float[] friendU = new float[]
            {
                0.875f, 0.75f, 0.625f, 0.5f, 0.375f, 0.247f, 0.125f, -0.003f, 0.877f, 0.747f
            };

    // Friendly Right
    private float[] friendV = new float[]
            {
                0, 0, 0, 0, 0, 0, 0, 0.001f, 0.126f, 0.126f
            };

    // enemy Left
    [System.NonSerialized]
    internal float[] enemyU = new float[]
            {
                0.875f, 0.75f, 0.625f, 0.5f, 0.375f, 0.247f, 0.125f, -0.003f, 0.875f, 0.75f
            };

    // enemy Right
    [System.NonSerialized]
    internal float[] enemyV = new float[]
            {
                0.252f, 0.252f, 0.252f, 0.252f, 0.252f, 0.252f, 0.252f, 0.251f, 0.376f, 0.376f
            };

    // Sides
    private float[] sidesU = new float[]
            {
                0.377f, 0, 0.125f, 0.5f, 0.377f, 0, 0.125f, 0.25f ,0.375f
            };

    // sidesV
    private float[] sidesV = new float[]
            {
                0.250f, 0.125f, 0.125f, 0.25f, 0.125f, 0f, 0f, 0f, 0f
            };

    // cornersU
    private float[] cornersU = new float[]
            {
                0.001f, 0.126f, 0.252f, 0.501f, 0.001f, 0.126f, 0.251f
            };

    // cornersV
    private float[] cornersV = new float[]
            {
                0.374f, 0.374f, 0.374f, 0.374f, .25f, .25f, .25f
            };

    // the split squad border X
    private float[] splitX = new float[]
            {
                0.4f, 0.3f, 0, -.3f, -.4f, -.3f, 0, .3f
            };

    // the split squad border z
    private float[] splitZ = new float[]
            {
                0, 0.3f, 0.4f, 0.3f, 0, -0.3f, -.4f, -.3f
            };

    // blood U
    private float[] bloodU = new float[]
            {
                0.31f, 0.248f, 0.186f, .124f, .062f, 0, .31f, 0.248f, 0.186f,
                .124f, .062f, 0
            };

    // blood V
    private float[] bloodV = new float[]
            {
                0.375f, .375f, .375f, .375f, .375f, .375f, 0.438f, .438f,
                0.438f, .438f, .438f, 0.438f
            };

    // blood size
    private int bloodSize = 12;

    // the aspect size
    private float[] aspectSize = new float[]
            {
                7.9f, 8.76f, 9, 9.3f, 10
            };

    // the aspect X
    private float[] aspectX = new float[]
            {
                1, 1, .98f, 1, 1
            };

    // the aspect z
    private float[] aspectZ = new float[]
            {
                -1.05f, -1.2f, -1.3f, -1.6f, -2.2f
            };

    // the title scale Z
    private float[] titleScaleZ = new float[]
            {
                .86f, 1, 1, 1, 1.1f
            };

    // the title Z
    private float[] titleZ = new float[]
            {
                -1.1f, -2.3f, -2.3f, -2.3f, -2.9f
            };

    // the title X
    private float[] titleX = new float[]
            {
                32.597f, 32.597f, 32.597f, 33.03f, 32.597f
            };

    // the aspect border z
    private float[] aspectBorderZ = new float[]
            {
                -7f, -7.6565f, -7.6565f, -7.6565f, -7f
            };

    // aspect button x size
    private float[] aspectButtonXSize = new float[]
            {
                0.95f, 0.95f, 0.95f, .82f, .85f
            };

    // aspect button z size
    private float[] aspectButtonZSize = new float[]
            {
                .95f, .95f, 1.2f, 1.4f, 1.8f
            };

    //the aspect button z
    private float[] aspectButtonZ = new float[]
            {
                1.515f, 0.6f, .9f, .8f, 0.6f
            };

    //the aspect Lbutton x
    private float[] aspectLButtonX = new float[]
            {
                -6.79f, -6.79f, -6.4f, -6.2f, -6.2f,
            };

    //the aspect R button x
    private float[] aspectRButtonX = new float[]
            {
                7.256f, 7.256f, 7f, 6.9f, 7.1f
            };

    //the Center aspect
    private float[] aspectCenter = new float[]
            {
                -8.5f, -9.695f, -9.6f, -9.6f, -9f
            };

    //the text panel size
    private float[] textPanelXSize = new float[]
            {
                1, 1, .92f, .85f, .85f
            };

    //the text panel x
    private float[] textPanelX = new float[]
            {
                -8.62f, -8.62f, -8.2f, -7.8f, -7.8f
            };

    // the game aspect
    [System.NonSerialized]
    internal int gameAspect;

    // group start x
    private float groupStartX;

    // group start z
    private float groupStartZ;

    // group end x
    private float groupEndX;

    // group end z
    private float groupEndZ;

    // squad timers
    private float squadMoveTimer;
    /// <summary>
    /// joinCheckTimer starts at 0, like squadMoveTimer above and the other timers without a value.
    /// The checks below start from 0.1, 0.2, 0.3 and 0.4, nextUpdateTimer from 0.6, and
    /// HideSquadUpdateTimer from 0.3, the same as flagCheckTimer. If these run against a shared
    /// period, changing the start values changes which checks fall due together.
    /// </summary>
    private float joinCheckTimer;
    private float fightCheckTimer = 0.1f;
    private float conditionUpdateTimer = 0.2f;
    private float flagCheckTimer = 0.3f;
    private float waterMountainUpdateTimer = 0.4f;
    private float castleUpdateTimer;
    private float fightUpdateTimer;
    private float PathDelayTimer;
    private float recruitTimer;
    /// <summary>
    /// Internal, so other classes in the assembly can set it. NonSerialized means it starts at 0 on
    /// every load.
    /// </summary>
    [System.NonSerialized]
    internal float recuperationRate;
    private float nextUpdateTimer = 0.6f;
    private float HideSquadUpdateTimer = 0.3f;

    // the alert
    [System.NonSerialized]
    internal bool alert;

    // stuff
    private int selectTotal;
    private int joinTotal;

    /// <summary>
    /// NonSerialized, so every load starts at -1. That differs from the 0 of an int without an
    /// initializer.
    /// </summary>
    [System.NonSerialized]
    internal int endgame = -1;

    /// <summary>
    /// No initializer, so null until assigned.
    /// </summary>
    private string[] quotes;

    // play intro music
    [System.NonSerialized]
    internal int playIntroMusic = 1;

    // play game music
    [System.NonSerialized]
    internal int playGameMusic = 1;

    // the win music
    [System.NonSerialized]
    internal int winMusicIsPlaying;

    // 3D lines for selection box
    private VectorLine selectionLine;
    private Vector3 originalPos;
    private Vector2[] linePoints;
    private Vector2[] dragLinePoints;

    //
    // SAVE VARIABLES
    //

    // the file author
    private string author;

    // the file password
    private string password;

    // the sort order
    private int sortOrder;

    // missionLocked
    private int missionLocked;

    // volacino count
    [System.NonSerialized]
    internal int mountainDanger;

    // the water danger
    [System.NonSerialized]
    internal int waterDanger;

    // the army recuperation
    [System.NonSerialized]
    internal int recuperation;

    // number of recruits
    [System.NonSerialized]
    internal int recruits;

    // the player's sight
    [System.NonSerialized]
    internal int playerSight;

    // the player endgame goal type
    [System.NonSerialized]
    internal int playerEndgameGoal;

    // the player endgame go to type
    [System.NonSerialized]
    internal int playerEndgameTo;

    // the player endgame type
    private int playerEndgameType;

    // the enemy endgame goal type
    [System.NonSerialized]
    internal int enemyEndgameGoal;

    // the enemy endgame go to type
    [System.NonSerialized]
    internal int enemyEndgameTo;

    // the enemy endgame type
    private int enemyEndgameType;

    // missions that you've unlocked
    [System.NonSerialized]
    internal int missionUnlock;

    // the player's minimum men
    private int playerMinimum;

    // the castle limit
    private int castleLimit;

    // the GUI element
    public UIScrollList directoryList;
    /// <summary>
    /// These UI references are filled in on the object in the editor. Any left unassigned are null
    /// at runtime.
    /// </summary>
    public UIScrollList missionsList;
    public UIScrollList playedList;
    public GameObject itemObj;
    public UIScrollList introList;
    public GameObject introObj;
    public UIScrollList rulesList;
    public GameObject itemObjGreen;
    public GameObject itemObjRed;
    public GameObject itemObjBlank;
    public GameObject itemObjPlayed;
    public GameObject itemObjLocked;
    public GameObject itemObjWon;
    //
    // TOP-LEFT PANEL
    //
    public UIPanel aboutPanel;

    /// <summary>
    /// Public UIPanel references, serialized with the scene. Unassigned ones are null.
    /// </summary>
    public UIPanel loadPanel;
    public UIPanel loadPanelHelp;
    public UIPanel introPanelHelp;
    public UIPanel joinPanelHelp;
    public UIPanel gamePanel;
    public UIPanel howToPlayPanel;
    public UIPanel rulesPanel;
    public UIPanel tipsPanel;
    public UIPanel mainHelpPanel;
    //
    // BOTTOM-RIGHT PANELS
    //
    public UIPanel squadPanelHelp;
    /// <summary>
    /// Public panel and control references, set in the editor and null if left unassigned.
    /// </summary>
    public UIPanel centerPanel;
    /// <summary>
    /// bottomPanel is a GameObject, while the panels around it are UIPanel, so UIPanel members
    /// cannot be called on it without getting the component first.
    /// </summary>
    public GameObject bottomPanel;
    public UIPanel leftPanel;
    public UIPanel rightPanel;
    public UIPanel winPanel;
    public UIPanel titlePanel;
    public UIPanel introPanel;
    public UIPanel quotePanel;
    public UIPanel storePanel;
    /// <summary>
    /// The store buttons are held as GameObjects, not as button components.
    /// </summary>
    public GameObject storeBuyButton;
    public GameObject storeUpdateButton;
    public GameObject storeNextButton;
    public GameObject storeLastButton;
    public SpriteText storePriceText;
    public SpriteText storeNameText;
    public SpriteText storeDescriptionText;
    public GameObject pauseButton;
    public GameObject speedButton;
    public GameObject gameQuitButton;
    public GameObject loseQuitButton;
    public GameObject winQuitButton;
    public GameObject winYesButton;
    public SpriteText gameTitleText;
    public SpriteText noticeText;
    public SpriteText noticeTextShadow;
    public SpriteText quoteText;
    public SpriteText shadowText;
    public SpriteText authorText;
    public SpriteText sizeText;
    public SpriteText skillText;
    public UIProgressBar conditionBar;
    public UIProgressBar mountainDangerBar;
    public UIProgressBar waterDangerBar;
    public UIProgressBar recuperationBar;
    public UIProgressBar recruitsBar;
    public SpriteText alertText;
    public SpriteText downloadText;
    public GameObject moveButtonIcon;
    public GameObject squadSpeedButton;
    public GameObject squadSpeedStoneButton;
    public GameObject squadSplitButton;
    public GameObject squadJoinButton;
    public GameObject squadMoveButton;
    public GameObject squadGroupButton;
    public GameObject squadUnGroupButton;
    public GameObject loadCancelBtn;
    public GameObject squadSizeText;
    public GameObject squadSizeNumber;
    public GameObject squadConditionBar;
    public UISlider joinSlider;
    public SpriteText joinSquad1Num;
    public SpriteText joinSquad2Num;
    public GameObject moveTextPanel;
    public GameObject groupTextPanel;
    public GameObject storeButton;
    public GameObject playButton;
    public GameObject helpButton;
    public GameObject menPanel;
    public SpriteText friendNum;
    public SpriteText friendNumShadow;
    public SpriteText enemyNum;
    public SpriteText enemyNumShadow;
    public UIPanel fightPanel;
    public SpriteText friendFightNumber;
    public SpriteText enemyFightNumber;
    public SpriteText youWonText;
    public UIStateToggleBtn introMusicToggle;
    public UIStateToggleBtn gameMusicToggle;
    public GameObject ordersButton;
    public GameObject nextButton;
    public UIStateToggleBtn opponentToggle;
    public GameObject bborder;
    public UIPanel downloadPanel;

    //
    // OBJECTS
    //

    // the ui camera
    public Camera uiCamera;

    // the music list
    public AudioClip[] MusicList;

    // the music source
    [System.NonSerialized]
    internal AudioSource music;

    // the sound effects source
    public AudioSource soundEffects;

    // the music volume
    private float musicVolume = 1;

    // the music timer
    private float musicTimer;

    // the load panel x
    private float loadPanelX;

    // the intro panel X
    private float introPanelX;

    // the intro help panel X
    [System.NonSerialized]
    internal float introHelpX;

    // the game panel X
    [System.NonSerialized]
    internal float gamePanelX;

    // the fight panel z
    private float fightPanelZ;

    // the fog script
    private FogScript fogScript;

    // the ai script
    private EnemyAIScript aiScript;

    // the path script
    private PathFinding pathScript;

    // the button manager
    private GameObject buttonsScript;

    // the google login script
    public GameObject googleScript;

    // the download object
    private WWW download;

    // the results string
    private string[] results;

    // mission results
    private string[] missionResults;

    // directory count
    private int dirCount;

    // the number of missions
    private int missionCount;

    // missions waiting
    private int missionWaiting;

    //
    // TIMERS
    //

    // the download timer
    private float downloadTime;

    //
    // TOUCH FIELDS
    //

    // the mouse position
    private float mPosX;
    /// <summary>
    /// mPosX and mPosY start at 0 until first written.
    /// </summary>
    private float mPosY;
    /// <summary>
    /// currentDown and lastDown both start false.
    /// </summary>
    private bool currentDown;
    private bool lastDown;

    // the store file
    private string[] storeFile;

    // the store select
    private int storeSelect;

    // the move left limit
    private float moveLeftLimit;
    /// <summary>
    /// moveRightLimit, moveTopLimit and moveBottomLimit have no initializer and start at 0, as does
    /// moveLeftLimit.
    /// </summary>
    private float moveRightLimit;
    private float moveTopLimit;
    private float moveBottomLimit;

    // the campaigns bought
    private int[] campaignsBought;

    // the number of campaigns available
    private int numCampaignsAvailable;

    /// <summary>
    /// titlePanelZ, screenRes and screenWidth start at 0.
    /// </summary>
    private float titlePanelZ;
    private float screenRes;
    private float screenWidth;

    private Vector3 p;


    // the left Flag prefab
    public GameObject redFlagLeft;
    /// <summary>
    /// The left prefabs come in six colours: red, green, yellow, blue, crown and gold. Each has a
    /// right prefab of the same colour further down.
    /// </summary>
    public GameObject greenFlagLeft;
    public GameObject yellowFlagLeft;
    public GameObject blueFlagLeft;
    public GameObject crownFlagLeft;
    public GameObject goldFlagLeft;

    // the right flag prefab
    public GameObject redFlagRight;
    /// <summary>
    /// These six match the left prefabs colour for colour.
    /// </summary>
    public GameObject greenFlagRight;
    public GameObject yellowFlagRight;
    public GameObject blueFlagRight;
    public GameObject crownFlagRight;
    public GameObject goldFlagRight;

    /// <summary>
    /// Internal and NonSerialized, so other classes in the assembly can set it, and it starts at 0
    /// on every load.
    /// </summary>
    [System.NonSerialized]
    internal int quitFrom;

}

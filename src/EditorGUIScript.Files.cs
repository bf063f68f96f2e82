/*
 * Finds campaign folders and mission files on disk, orders the missions, tracks which are played
 * or locked, and loads one mission into the scene. Paths are relative to the working folder, or
 * under Application.persistentDataPath when myRuntime is 1 or 2. loadDirectories fills directories
 * and the list widget. loadFiles, run for the selected folder, fills files, missionSkill, played
 * and lockedFiles in one shared index order. loadGame relies on that order to resolve the unlock
 * target and to mark the mission as played. Settings are a separate one-line file read and written
 * by LoadSettings and SaveSettings.
 */
using System;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

public partial class EditorGUIScript : MonoBehaviour
{

public virtual void loadDirectories()
{
	int i;
	string[] dirs;
	string dir;
	string startDir;
	IUIListObject item;
	int c;
	
	// With the working folder, GetDirectories returns names like "./x", so c = 2 strips that
	// prefix; otherwise c strips the data path and its separator.
	startDir = ".";
	c = 2;
	if (myRuntime == 1 || myRuntime == 2) {
		startDir = Application.persistentDataPath;
		c = startDir.Length + 1;
		}
	dirs = Directory.GetDirectories(startDir);
	directoriesLength = 0;
	for (i = 0; i < dirs.Length; i++) {
		dirs[i] = dirs[i].Substring(c);
		// Keeps only folders holding at least one .aaw file. Folder names ending in "1" are shown
		// only when opponent is 1, and all other names only when opponent is 0.
		if (hasFiles(dirs[i])) if ( (opponent == 1 && dirs[i].EndsWith("1")) || (opponent == 0 && !dirs[i].EndsWith("1")) ) directories[directoriesLength++] = dirs[i];
		}
	selectedDirectory = 0;
	directoryList.ClearList(true);
	for (i = 0; i < directoriesLength; i++) {
		dir = directories[i];
		// The trailing "1" and anything past 22 characters are cut from the shown label only.
		// item.Data keeps the index into directories, so the full name is still found.
		if (dir.EndsWith("1")) dir = dir.Substring(0, dir.Length-1);
		if (dir.Length > 22) dir = dir.Substring(0, 22);
		item = directoryList.CreateItem(itemObj, dir);
		item.Data = i;
		}
	if (directoriesLength > 0) {
		directoryList.SetSelectedItem(0);
		LoadCampaignInput();
		}
}

public virtual void loadFiles()
{
int i;
int dotIndex;
int start;
string realPath;
string[] tempFiles;
int[] tempMissionSkill;
string path;
	
	
	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
		
		
	tempFiles = new string[200];
	tempMissionSkill = new int[200];
	
	
	// start skips the folder path and its separator, so a later Substring leaves the bare file
	// name.
	realPath = path + directories[selectedDirectory];
	start = realPath.Length+1;
	files = Directory.GetFiles(realPath, "*.aaw");
	// Must run before the loop below, because GetFileSortOrder opens each entry of files as a full
	// path, and the loop strips them to bare names.
	GetFileSortOrder();
	for (i = 0; i < files.Length; i++) {

		files[i] = files[i].Substring(start);
		dotIndex = files[i].IndexOf(".");
		// Keeps the text before the first dot, which drops the ".aaw" extension.
		files[i] = files[i].Substring(0,dotIndex);
		}
	// now we need to sort the files according to the sort order
	for (i = 0; i < files.Length; i++) {
	// fileSortOrder[i] is the rank of file i, so each file and its skill value move to their
	// ranked slot. The temporary arrays hold 200 entries.
	tempFiles[fileSortOrder[i]] = files[i];
	tempMissionSkill[fileSortOrder[i]] = missionSkill[i];
	}
	for (i = 0; i < files.Length; i++) {
	files[i] = tempFiles[i];
	missionSkill[i] = tempMissionSkill[i] ;
	}
	GetPlayedList();
	RemoveLockedFiles();
}

public virtual void GetPlayedList()
{
int i;
string str;
string path;

	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
		
	// Every file starts as unplayed, so a missing or short played.txt leaves the remaining entries
	// at 0.
	for (i = 0; i < files.Length; i++) played[i] = 0;
		try {
		str = path + directories[selectedDirectory] + "/played.txt";
		if (File.Exists(str)) {
			using StreamReader streamReaderListed = new StreamReader(str);
			// played.txt holds one integer per line, in the same order as files after sorting.
			for (i = 0; i < files.Length; i++) played[i] = UnityBuiltins.parseInt(streamReaderListed.ReadLine());
			streamReaderListed.Close();
			}
		} catch (Exception) {
	}
}
		
public virtual void SavePlayedList()
{
int i;
string str;
string path;

	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
	str = path + directories[selectedDirectory] + "/played.txt";
	StreamWriter streamWriter = new StreamWriter(str);
	
	if (streamWriter != null) {
	
		// Adding 48 turns a value of 0 to 9 into its digit character, so 1 is written as '1'. The
		// format matches what GetPlayedList parses.
		for (i = 0; i < files.Length; i++) streamWriter.WriteLine(Convert.ToChar(played[i]+48));
		streamWriter.WriteLine();
		streamWriter.Close();
		}
}
		
public virtual void OpponentButton()
{
	// The toggle's state number becomes the opponent filter, and the folder list is rebuilt with
	// it.
	opponent = ((UIStateToggleBtn)opponentToggle.GetComponent(typeof(UIStateToggleBtn))).StateNum;
	loadDirectories();
}

public virtual void RemoveLockedFiles()
{
int i;
string path;
string f;

	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
		
	for (i = 0; i < files.Length; i++) {
		f = path + directories[selectedDirectory] + "/" + files[i] + ".aaw";
		// lockedFiles is indexed like files, so it must be rebuilt after files is reordered.
		if (IsFileLocked(f) != 0) lockedFiles[i] = 1;
		else lockedFiles[i] = 0;
		}
}
		
public virtual int IsFileLocked(string f)
{
string result;
int ret = 0;
string[] lines;

	StreamReader stream = new StreamReader(f);
	result = stream.ReadLine();
	string result2 = stream.ReadLine();
	// The second line of a mission file is a comma list. Its field 1 is the locked flag that
	// loadGame also reads into missionLocked.
	lines = result2.Split(","[0]);
	if (UnityBuiltins.parseInt(lines[1]) != 0) ret = 1;
	stream.Close();
	return ret;
}
		
public virtual void GetFileSortOrder()
{
int sort;
int i;
int j;
int selected = 0;
int count = 0;
int[] sorted;
string line;
string[] lines;

	sorted = new int[200];
	// Field 0 of each file's second line is its sort key, and field 15 is its skill, which
	// loadGame reads as difficulty.
	for (i = 0;i < files.Length; i++) {
			sorted[i] =0;
			StreamReader streamReaderSort = new StreamReader(files[i]);
			line = streamReaderSort.ReadLine();
			line = streamReaderSort.ReadLine();
			lines = line.Split(","[0]);
			fileSortOrder[i] = UnityBuiltins.parseInt(lines[0]);
			missionSkill[i] = UnityBuiltins.parseInt(lines[15]);
			
			streamReaderSort.Close();
		}
	// now set the sort order
	count = 0;
	for (j = 0; j < files.Length; j++) {
		// Selection sort in place: each pass picks the unranked file with the smallest key and
		// overwrites that key with its rank. Because of the <= test, ties go to the later file.
		// Example: keys 5, 2, 5 give ranks 2, 0, 1. Keys are compared against a start value of
		// 999.
		sort = 999;
		
		for (i = 0; i < files.Length; i++) {
			if (fileSortOrder[i] <= sort && (sorted[i] == 0)) {
				sort = fileSortOrder[i];
				selected = i;
			}
		}
		fileSortOrder[selected] = count++;
		sorted[selected] = 1;
	}
}
		
public virtual bool hasFiles(string dir)
{
string path;

	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
	dir = path + dir;
	
	return Directory.GetFiles(dir, "*.aaw").Length > 0;
}
		
/// <summary>
/// settings.txt holds one line "intro,game". Any read or parse error is ignored, and the current
/// values are kept.
/// </summary>
public virtual void LoadSettings()
{
string str;
string path;

	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
	str = path + "settings.txt";
	try {
		StreamReader streamReader = new StreamReader(str);
		string result = streamReader.ReadLine();
		string[] lines = result.Split(","[0]);
		playIntroMusic = UnityBuiltins.parseInt(lines[0]);
		playGameMusic = UnityBuiltins.parseInt(lines[1]);
		streamReader.Close();
		} catch (Exception) {
		}
}

public virtual void SaveSettings()
{
string str;
string path;

	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
	str = path + "settings.txt";
	try {
		StreamWriter streamWriter = new StreamWriter(str);
		if (streamWriter != null) {
			streamWriter.WriteLine(string.Format("{0},{1}",playIntroMusic, playGameMusic));
			streamWriter.Close();
			}
		} catch (Exception) {
		}
}

public virtual void loadGame()
{
float flagHeight = 1.5f;
float carriedFlagHeight = 1.535f;
int i;
int j;
string line;
string str;
string[] lines;
GameObject squadObject;
float x;
float y;
float w ;
int position ;
float squadVis;
float squadSize;
float texU;
float texV;
int cornerAngle;
int flagattach;
int[] dataString;
int missionLimit;
int difficulty;
IUIListObject item;
string path;
Vector3 vector;

	WriteOpponent();
	path = string.Empty;
	if (myRuntime == 1 || myRuntime == 2) {
		path = Application.persistentDataPath;
		path += "/";
		}
	// The orthographic size and the x and z position of this object come from per-aspect tables
	// indexed by gameAspect.
	zoomStart = camera.orthographicSize = uiCamera.orthographicSize = aspectSize[gameAspect];
	vector = transform.position;
	vector.x = aspectX[gameAspect];
	transform.position = vector;
	vector = transform.position;
	vector.z = aspectZ[gameAspect];
	transform.position = vector;

	dataString = new int[100];
	
	youWonText.Text = "Play another Mission?";
	
	try {
		str = path + directories[selectedDirectory] + "/" + fileName;
		numFriendlyMen = 0;
		numEnemyMen = 0;
		using StreamReader streamReader1 = new StreamReader(str + ".aaw");
		line = streamReader1.ReadLine();
		// The first line must match the format header exactly, or the load fails through the catch
		// below.
		if (line != "AAoW v .5") throw new Exception("File not in correct format");
		line = streamReader1.ReadLine();
		lines = line.Split(","[0]);
		sortOrder = UnityBuiltins.parseInt(lines[0]);
		missionLocked = UnityBuiltins.parseInt(lines[1]);
		mountainDanger = UnityBuiltins.parseInt(lines[2]);
		waterDanger = UnityBuiltins.parseInt(lines[3]);
		recuperation = UnityBuiltins.parseInt(lines[4]);
		recruits = UnityBuiltins.parseInt(lines[5]);
 		playerSight = UnityBuiltins.parseInt(lines[6]);
		// The sight value is stored one lower than it is used, and the endgame goal and target
		// indices are stored one higher.
		playerSight += 1;
		playerEndgameGoal = UnityBuiltins.parseInt(lines[7]);
		playerEndgameGoal -= 1;
		playerEndgameTo = UnityBuiltins.parseInt(lines[8]);
		playerEndgameTo -= 1;
		playerEndgameType = UnityBuiltins.parseInt(lines[9]);
		enemyEndgameGoal = UnityBuiltins.parseInt(lines[10]);
		enemyEndgameGoal -= 1;
		enemyEndgameTo = UnityBuiltins.parseInt(lines[11]);
		enemyEndgameTo -= 1;
		enemyEndgameType = UnityBuiltins.parseInt(lines[12]);
		playerMinimum = UnityBuiltins.parseInt(lines[13]);
		castleLimit = UnityBuiltins.parseInt(lines[14]);
		difficulty = UnityBuiltins.parseInt(lines[15]);
		// calculate recruitment interval
		recruitTimer = 100 - recruits;
		recruitTimer /= 10;
		recruitTimer *= recruitTimer;
		recruitTimer /= 20;
		recruitTimer += 0.05f;
		// calculate condition interval
		recuperationRate = recuperation;
		recuperationRate *= recuperationRate;
		recuperationRate /= 200;
		recuperationRate += 1;
		// set the bars
		w = mountainDanger;
		mountainDangerBar.Value = (w / 100);
		w = waterDanger;
		waterDangerBar.Value = (w / 100);
		w = recuperation;
		recuperationBar.Value = (w / 100);
		w = recruits;
		recruitsBar.Value = (w / 100);
		
		
		line = streamReader1.ReadLine();
		// The third line names the mission this one unlocks. missionUnlock is its index in files
		// plus one, and 0 means "none" or a name not found. This makes it depend on the order that
		// loadFiles set.
		if (line == "none") missionUnlock = 0;
		else {
		for (i = 0; i < files.Length; i++) if (line == files[i]) break;
		if (i == files.Length) missionUnlock = 0;
		else missionUnlock = i+1;
		}
		author = streamReader1.ReadLine();
		password = string.Empty;
		
		line = streamReader1.ReadLine();
		// Convert.ToInt32 on a char gives its character code, so the count is the code of the
		// line's first character. That many lines follow, and each line's first character code is
		// stored.
		missionLimit = Convert.ToInt32(line[0]);
		for (i = 0; i < missionLimit; i++) {
			line = streamReader1.ReadLine();
			dataString[i] = Convert.ToInt32(line[0]);
			}
		line = streamReader1.ReadLine();
		for (i = 0; i < totalSize; i++) {
			// Each character is one tile, and its code minus 32 is the tile type. For example, '*'
			// (42) gives 10, a castle, which starts with castleLimit.
			tileData[i] = Convert.ToInt32(line[i])-32;
			if (tileData[i] == 10) castleCount[i] = castleLimit;
			x = terrainU[tileData[i]] + 0.001f;
			y = terrainV[tileData[i]] + 0.001f;
			// For tile types 2, 4 and 6 to 9, the texture offset is moved by an eighth in U and in
			// V, each with even odds, giving one of four offsets.
			if (tileData[i] == 2 || tileData[i] == 4 || (tileData[i] > 5 && tileData[i] < 10)) {
				// maybe move a bit
				if (UnityEngine.Random.value < 0.5f) x += 0.125f;
				if (UnityEngine.Random.value < 0.5f) y += 0.125f;
				}
			// Each tile's object is found by its index as name, so a tile object named "0" to
			// totalSize-1 must exist in the scene.
			squadObject = GameObject.Find(i.ToString());
			squadObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2(x, y));
			siegeData[i] = 0;
			}
		line = streamReader1.ReadLine();
		for (i = 0; i < totalSize*4; i++) {
			// Four corner characters per tile. Code minus 33, so a space gives -1, meaning no
			// corner. Types above 4 are shifted down by one to index the U, V and prefab tables.
			cornerData[i] = Convert.ToInt32(line[i])-33;
			if (cornerData[i] > -1) {
				j = cornerData[i];
				if (j > 4) j--;
				x = cornersU[j];
				y = cornersV[j];
				// maybe move a bit
				if (UnityEngine.Random.value < 0.5f) x += 0.0625f;
				if (UnityEngine.Random.value < 0.5f) y += 0.0625f;
				// The corners form a grid tilesX*2 wide. position is the column, and its world x
				// is column/2 - 13. squadSize holds the row, and its world z is 7.5 - row/2. For
				// example, column 3 in row 2 gives x -11.5 and z 6.5.
				w = i % (tilesX*2);
				position = (int)w;
				w = w/2 - 13;
				squadVis = i / (tilesX*2);
				squadSize = (int)squadVis;
				squadVis = 7.5f - squadVis/2;
				
				// additional offset if on the edge
				if (cornerData[i] == 3) {
					// Type 3 corners get an extra U offset of 0.125, 0.25 or 0.375. It depends on
					// the column band, and the bands differ for rows 8 to 23 and for the other
					// rows.
					if (((position >= 16 && position < 24) || (position >= 32 && position < 40)) && (squadSize >= 8 && squadSize < 24)) x += 0.125f;
					else if ((position >= 20 && position < 36) && (squadSize < 8 || squadSize >= 24)) x += 0.125f;
					else if (((position >= 6 && position < 16) || (position >= 40 && position < 50)) && (squadSize >= 8 && squadSize < 24)) x += 0.25f;
					else if (((position >= 8 && position < 20) || (position >= 36 && position < 48)) && (squadSize < 8 || squadSize >= 24)) x += 0.25f;
					else if ((position < 6 || position >= 50) && (squadSize >= 8 && squadSize < 24)) x += 0.375f;
					else if ((position < 8 || position >= 48) && (squadSize < 8 || squadSize >= 24)) x += 0.375f;
				}
				// determine the angle to rotate it
				if (position%2 != 0) {
					if ((squadSize % 2) != 0) cornerAngle = 270;
					else cornerAngle = 180;
					}
				else {
					if (squadSize%2 != 0) cornerAngle = 0;
					else cornerAngle = 90;
					}				
				squadObject = (GameObject)Instantiate(cornerPrefabs[j]);
				squadObject.name = "c" + i.ToString();
				squadObject.transform.position = new Vector3(w + 0.25f, 0.01f, squadVis + 0.248f);
				squadObject.transform.Rotate(Vector3.up * cornerAngle);
				squadObject.transform.localScale = new Vector3(0.54f, 1, 0.54f);
				squadObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
				x += 0.005f;
				y += 0.005f;
				squadObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(x,y));
				}
			}
		
		introText = streamReader1.ReadLine();
		// The file stores line breaks as '|'.
		introText = introText.Replace("|", "\n");
		if (difficulty == 0) skillText.Text = "Medium";
		else if (difficulty == 1) skillText.Text = "Hard";
		else skillText.Text = "Very Hard";
		gameTitleText.Text = fileName;
		authorText.Text = "by " + author;
		// get the informations for the armies
		line = streamReader1.ReadLine();
		lines = line.Split(","[0]);
		// The header must have exactly three fields: friendly squads, enemy squads and flags. Each
		// field is stored 32 higher than its count.
		if (lines.Length != 3) throw new Exception("Invalid data");
		numFriendlySquads = UnityBuiltins.parseInt(lines[0]) - 32;
		numEnemySquads = UnityBuiltins.parseInt(lines[1]) - 32;
		numFlags = UnityBuiltins.parseInt(lines[2]) - 32;
		for (i = 0; i < numFriendlySquads; i++) {
			line = streamReader1.ReadLine();
			lines = line.Split(","[0]);
			x = UnityBuiltins.parseInt(lines[0]);
			y = UnityBuiltins.parseInt(lines[1]);
			// Positions are stored in thousandths, so 1500 becomes 1.5.
			x /= 1000;
			y /= 1000;
			friendlySquadX[i] = x;
			friendlySquadZ[i] = y;
			friendlySquadSize[i] = UnityBuiltins.parseInt(lines[2]);
			numFriendlyMen += friendlySquadSize[i];
			friendlySquadCondition[i] = UnityBuiltins.parseInt(lines[3]);
			friendlySquadFlagAttach[i] = UnityBuiltins.parseInt(lines[4]);
			deletedFriendlySquads[i] = 0;
			friendlySquadSpeed[i] = 0;
			friendlySquadPathPosition[i] = -1;
			friendlyDeleteManTimer[i] = 0;
			friendlyFightIcon[i] = -1;
			friendlySquadGroup[i] = -1;
			friendlyFightList[i] = -1;
			friendlyFightDelay[i] = 0;
			friendlySquadMovementFlag[i] = 0;
			// A squad of size 0 is marked deleted, and its size is set to 1. No object is created
			// for it, so friendlyObject[i] is not set by this load.
			if (friendlySquadSize[i] == 0) {
				deletedFriendlySquads[i] = 1;
				friendlySquadSize[i] = 1;
				}
			else {
				squadObject = (GameObject)Instantiate(squadPrefab);
				friendlyObject[i] = squadObject;
				squadObject.name = "f" + i.ToString();
				// Scale is 1 + size * 0.025. For example, size 20 gives 1.5. Height rises as z
				// falls: y = 0.03 + (8 - z) / 16.
				squadSize = 100 + friendlySquadSize[i] * 2.5f;
				squadSize = squadSize / 100;
				squadObject.transform.position = new Vector3(x, 0.03f + (8-y)/16, y);
				squadObject.transform.localScale = new Vector3(squadSize, 1, squadSize);
				squadObject.renderer.material = pieces;
				squadObject.renderer.material.SetTextureScale("_MainTex", new Vector2(1.25f, 1.25f));
				squadObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2(friendU[0], friendV[0]));
				}
			}
		for (i = 0; i < numEnemySquads; i++) {
			line = streamReader1.ReadLine();
			lines = line.Split(","[0]);
			x = UnityBuiltins.parseInt(lines[0]);
			y = UnityBuiltins.parseInt(lines[1]);
			x /= 1000;
			y /= 1000;
			enemySquadX[i] = x;
			enemySquadZ[i] = y;
			enemySquadSize[i] = UnityBuiltins.parseInt(lines[2]);
			numEnemyMen += enemySquadSize[i];
			enemySquadSight[i] = UnityBuiltins.parseInt(lines[3]);
			// Sight becomes (s / 7 + 1)^2. For example, s 70 gives 121. Above 220 it is set to
			// 1000, so s 100, which gives about 233, becomes 1000.
			squadSize = enemySquadSight[i];
			squadSize /= 7;
			squadSize += 1;
			squadSize *= squadSize;
			enemySquadSight[i] = (int)squadSize;
			if (enemySquadSight[i] > 220) enemySquadSight[i] = 1000;
			// This reads enemySquadX and enemySquadZ set just above, with enemy indices offset by
			// 100. On tile types 2 or 9, with showSquads 0, the squad is hidden by lowering its
			// object 10 units in the position set below.
			position = tileData[(int)GetTileUnderSquad(i+100)];
			if ((position == 2 || position == 9) && showSquads == 0) {
				enemySquadVisible[i] = -10;
				}
			else enemySquadVisible[i] = 0;
			enemySquadGoal[i] = UnityBuiltins.parseInt(lines[4]);
			enemySquadGoal[i]--;
			enemySquadCondition[i] = UnityBuiltins.parseInt(lines[5]);
			enemyResting[i] = 0;
			enemySquadAggressive[i] = UnityBuiltins.parseInt(lines[6]);
			enemySquadReserve[i] = UnityBuiltins.parseInt(lines[7]);
			enemySquadFlagAttach[i] = UnityBuiltins.parseInt(lines[8]);
			deletedEnemySquads[i] = 0;
			enemySquadSpeed[i] = 0;
			enemySquadPathPosition[i] = -1;
			enemyFightList[i] = -1;
			enemyFightDelay[i] = 0;
			enemyDeleteManTimer[i] = 0;
			enemyFightIcon[i] = -1;
			aiScript.goal[i] = -1;
			aiScript.oldGoal[i] = -1;
			aiScript.goalType[i] = 0;
			aiScript.oldGoalType[i] = 0;
			squadObject = (GameObject)Instantiate(squadPrefab);
			enemyObject[i] = squadObject;
			squadObject.name = "e" + i.ToString();
			squadSize = 100 + enemySquadSize[i] * 2.5f;
			squadSize = squadSize / 100;
			GetTerrainSpeedUnderSquad(i + 100);
			squadObject.transform.position = new Vector3(x, 0.03f + (8-y)/16 + enemySquadVisible[i], y);
			squadObject.transform.localScale = new Vector3(squadSize, 1, squadSize);
			squadObject.renderer.material = pieces;
			squadObject.renderer.material.SetTextureScale("_MainTex", new Vector2(1.25f, 1.25f));
			squadObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2(enemyU[0], enemyV[0]));
			}
		// Counts are kept for 12 flag types. Only types below 6 get an object, and the rest are
		// made immobile.
		for (i = 0; i < 12; i++) flagCount[i] = 0;
		for (i = 0; i < numFlags; i++) {
			line = streamReader1.ReadLine();
			lines = line.Split(","[0]);
			x = UnityBuiltins.parseInt(lines[0]);
			y = UnityBuiltins.parseInt(lines[1]);
			x /= 1000;
			y /= 1000;
			flagType[i] = UnityBuiltins.parseInt(lines[2]);
			flagCount[flagType[i]]++;
			flagMobile[i] = UnityBuiltins.parseInt(lines[3]);
			// The stored flag position is shifted, but the object below uses the unshifted x and
			// y.
			flagX[i] = x-0.27f;
			flagZ[i] = y-1.08f;
			if (flagType[i] < 6) {
			squadObject = (GameObject)Instantiate(flagPrefab);
			squadObject.name = "m" + i.ToString();
			// isFlagAttached gives -1 when free, a friendly index below 100, or an enemy index
			// plus 100. Squad objects must already exist, which is why flags load last.
			flagattach = isFlagAttached(i);
			// The int cast truncates, so both 1.5 and 1.535 give a height of 1.
			position = (int)flagHeight;
			squadSize = 1;
			texU = flagU[flagType[i]];
			texV = flagV[flagType[i]];
			if (flagattach > -1) {
				if (flagattach < 100) squadObject.transform.parent = friendlyObject[flagattach].transform;
				else {
					flagattach -= 100;
					squadObject.transform.parent = enemyObject[flagattach].transform;
					}
				position = (int)carriedFlagHeight;
				squadSize = 0.7f;
				x = 0;
				y = 1;
				if (flagType[i] == 4) {
					x += 0.36f;
					y += 0.3f;
					}
				else if (flagType[i] == 5) {
					x += 0.16f;
					y -= 0.12f;
					}
				else x -= 0.1f;
				squadObject.transform.localPosition = new Vector3(x, position, y);
				}
			else squadObject.transform.position = new Vector3(x, position, y);
			Destroy (squadObject.collider);
			squadObject.transform.localScale = new Vector3(squadSize, 1, squadSize);
			squadObject.renderer.material = pieces;
			squadObject.renderer.material.SetTextureScale("_MainTex", new Vector2(1.25f, 1.25f));
			squadObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2(texU, texV));
			}
			else flagMobile[i] = 0;
			}
			
		streamReader1.Close();
		} catch (Exception) {
			// On any error the method returns here. Objects and arrays filled before the failure
			// stay as they are, and the mission is not marked as played.
			Alert("Loading failed");
			return;
			}
	fixBridges();
	AddSides();
	position = 1;
	// The fog is removed when the adjusted sight is above 92. Otherwise UpdateFog gets 1 or 0 from
	// showQuote.
	if (showQuote == 0) position = 0;
	if (playerSight > 92) fogScript.RemoveFog();
	else fogScript.UpdateFog(position);
	buttonDown = -1;
	selectedSquad = -1;
	newSelectedSquad = -1;
	HideRightButtons();
	realSelectedSquad = -1;
	joinSquad = -1;
	pathScript.CountCities();
	pathScript.Initializewalkability();
	deletePathSquares();
	PathDelayTimer = 0;
	bloodSize = 0;
	dragX = -400;
	friendNum.Text = friendNumShadow.Text = numFriendlyMen.ToString();
	enemyNum.Text = enemyNumShadow.Text = numEnemyMen.ToString();
	vector = loadCancelBtn.transform.localPosition;
	vector.y = -40;
	loadCancelBtn.transform.localPosition = vector;
	// A speed of 1.3 is reset to 0.5, and the speed toggle is set to its first state.
	if (timeSpeed == 1.3f) {
		((UIStateToggleBtn)speedButton.GetComponent(typeof(UIStateToggleBtn))).SetToggleState(0);
		timeSpeed = 0.5f;
		}
	introList.ClearList(true);
	item = introList.CreateItem(introObj, introText);
	item.Data = 0;
	HideFightPanel();
	HideRightButtons();
	vector = squadSizeText.transform.localPosition;
	vector.z = -19;
	squadSizeText.transform.localPosition = vector;
	vector = squadSizeNumber.transform.localPosition;
	vector.z = -19;
	squadSizeNumber.transform.localPosition = vector;
	vector = squadConditionBar.transform.localPosition;
	vector.z = -19;
	squadConditionBar.transform.localPosition = vector;
	// The texture shifts above used the previous sequence. After this seed, later Random calls
	// repeat the same sequence on each load.
	UnityEngine.Random.seed = 4;
	// A mission's first load marks it played and rewrites played.txt. selectedMission indexes the
	// same sorted order as files.
	if (played[selectedMission] == 0) {
		played[selectedMission] = 1;
		SavePlayedList();
		}
}

}

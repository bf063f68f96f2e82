/*
 * Handles UI button clicks by sliding panels in and out along world x, with y and z left as they
 * are. Help panels show at x=1 and hide at x=125. The game, win and lose panels move to fixed
 * off-screen positions. Most handlers read or write state on the EditorGUIScript component of
 * myMainCamera, fetching it again with GetComponent on every access. That state includes
 * buttonDown, quitFrom, endgame, missionUnlock and the music settings. GameOK saves settings only
 * when a music toggle changed, and AboutButton fills the about panel from a text file under the
 * persistent data path.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonsScript : MonoBehaviour
{
	/// <summary>
	/// Panels assigned in the Inspector; each is shown or hidden only by rewriting the x of its
	/// transform position.
	/// </summary>
	public UIPanel joinHelpPanel;

	public UIPanel introHelpPanel;

	public UIPanel loadHelpPanel;

	public UIPanel squadHelpPanel;

	public UIPanel mainHelpPanel;

	public UIPanel titleHelpPanel;

	public UIPanel gamePanel;

	public UIPanel tipsPanel;

	public UIPanel loadPanel;

	public UIPanel aboutPanel;

	/// <summary>
	/// Must carry an EditorGUIScript component; the handlers cast the GetComponent result and use
	/// it at once, so without one they throw a NullReferenceException.
	/// </summary>
	public GameObject myMainCamera;

	public UIPanel winPanel;

	public SpriteText campaignTitleText;

	public SpriteText campaignText;

	public GameObject loadCancelBtn;

	public GameObject rulesPanel;

	/// <summary>
	/// GameOK compares their StateNum with the stored playIntroMusic and playGameMusic values; any
	/// nonzero game-music state counts as on.
	/// </summary>
	public UIStateToggleBtn introMusicToggle;

	public UIStateToggleBtn gameMusicToggle;

	/// <summary>
	/// GameOK uses only element 0, when game music is switched on, so the array needs at least one
	/// clip by then.
	/// </summary>
	public AudioClip[] MusicList;

	public virtual void Update()
	{
	}

	public virtual void JoinHelpButton()
	{
		// Vector3 is a struct, so the position is copied, edited and assigned back; assigning
		// transform.position.x directly does not compile in C#.
		Vector3 position = joinHelpPanel.transform.position;
		position.x = 1;
		joinHelpPanel.transform.position = position;
	}

	public virtual void JoinHelpOk()
	{
		Vector3 position = joinHelpPanel.transform.position;
		position.x = 125;
		joinHelpPanel.transform.position = position;
	}

	public virtual void IntroHelpButton()
	{
		Vector3 position = introHelpPanel.transform.position;
		// The show position comes from EditorGUIScript.introHelpX rather than the fixed 1, while
		// hiding still uses 125.
		position.x = ((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).introHelpX;
		introHelpPanel.transform.position = position;
	}

	public virtual void IntroHelpOK()
	{
		Vector3 position = introHelpPanel.transform.position;
		position.x = 125;
		introHelpPanel.transform.position = position;
	}

	public virtual void GameButton()
	{
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).HideBottomButtons();
		// The bottom buttons are hidden before gamePanel comes in at gamePanelX; GameOK,
		// ReplayButton and NewButton move it back to -140.
		Vector3 position = gamePanel.transform.position;
		position.x = ((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).gamePanelX;
		gamePanel.transform.position = position;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).buttonDown = 57;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).quitFrom = 0;
	}

	public virtual void GameOK()
	{
		// save becomes 1 if either toggle differs from its stored value, so SaveSettings runs at
		// most once per click and only when something changed.
		int newVal = 0;
		int save = 0;
		Vector3 position = gamePanel.transform.position;
		position.x = -140;
		gamePanel.transform.position = position;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).buttonDown = 49;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).ShowBottomButtons();
		// Only the stored intro setting is updated; no intro playback is started or stopped here.
		newVal = introMusicToggle.StateNum;
		if (newVal != ((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).playIntroMusic)
		{
			((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).playIntroMusic = newVal;
			save = 1;
		}
		newVal = gameMusicToggle.StateNum;
		if (newVal != ((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).playGameMusic)
		{
			((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).playGameMusic = newVal;
			save = 1;
			// Example: moving the toggle from 0 to 1 stores 1, loads MusicList[0] into the music
			// source and plays it, and moving it back to 0 stops it. An unchanged toggle leaves
			// playback as it is.
			if (newVal != 0)
			{
				((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).music.clip = MusicList[0];
				((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).music.Play();
			}
			else
			{
				((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).music.Stop();
			}
		}
		if (save != 0)
		{
			((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).SaveSettings();
		}
	}

	public virtual void LoadHelpButton()
	{
		Vector3 position = loadHelpPanel.transform.position;
		position.x = 1;
		loadHelpPanel.transform.position = position;
	}

	public virtual void LoadHelpOK()
	{
		Vector3 position = loadHelpPanel.transform.position;
		position.x = 125;
		loadHelpPanel.transform.position = position;
	}

	public virtual void TipsButton()
	{
		Vector3 position = tipsPanel.transform.position;
		position.x = 1;
		tipsPanel.transform.position = position;
	}

	public virtual void TipsOK()
	{
		Vector3 position = tipsPanel.transform.position;
		position.x = 125;
		tipsPanel.transform.position = position;
	}

	public virtual void SquadHelpButton()
	{
		Vector3 position = squadHelpPanel.transform.position;
		position.x = 1;
		squadHelpPanel.transform.position = position;
	}

	public virtual void SquadHelpOK()
	{
		Vector3 position = squadHelpPanel.transform.position;
		position.x = 125;
		squadHelpPanel.transform.position = position;
	}

	public virtual void MainHelpButton()
	{
		Vector3 position = mainHelpPanel.transform.position;
		position.x = 1;
		mainHelpPanel.transform.position = position;
	}

	public virtual void MainHelpOK()
	{
		Vector3 position = mainHelpPanel.transform.position;
		position.x = 125;
		mainHelpPanel.transform.position = position;
	}

	public virtual void TitleHelpButton()
	{
		// The panel opens only while EditorGUIScript.buttonDown is 7; otherwise the click does
		// nothing.
		if (((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).buttonDown == 7)
		{
			Vector3 position = titleHelpPanel.transform.position;
			position.x = 1;
			titleHelpPanel.transform.position = position;
		}
	}

	public virtual void TitleHelpOK()
	{
		Vector3 position = titleHelpPanel.transform.position;
		position.x = 125;
		titleHelpPanel.transform.position = position;
	}

	/// <summary>
	/// Squads are cleared before the win panel is hidden and endgame is reset, and quitFrom is set
	/// to 1 here, whereas GameButton sets it to 0.
	/// </summary>
	public virtual void WinLoadButton()
	{
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).deleteAllSquads();
		Vector3 position = winPanel.transform.position;
		position.x = -101;
		winPanel.transform.position = position;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).endgame = -1;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).LoadButton();
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).ShowBottomButtons();
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).quitFrom = 1;
	}

	public virtual void LoadAgainButton()
	{
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).deleteAllSquads();
		// LoseGamePanel is looked up by name on each click; GameObject.Find returns null if no
		// active object has that name, and the next line would then throw.
		GameObject loseGamePanel = GameObject.Find("LoseGamePanel");
		Vector3 position = loseGamePanel.transform.position;
		position.x = -101;
		loseGamePanel.transform.position = position;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).buttonDown = 100;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).ShowBottomButtons();
	}

	public virtual void ReplayButton()
	{
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).deleteAllSquads();
		Vector3 position = gamePanel.transform.position;
		position.x = -140;
		gamePanel.transform.position = position;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).buttonDown = 100;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).ShowBottomButtons();
	}

	/// <summary>
	/// Unlike ReplayButton, which only sets buttonDown to 100, this also resets missionUnlock to 0
	/// and then calls LoadButton.
	/// </summary>
	public virtual void NewButton()
	{
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).deleteAllSquads();
		Vector3 position = gamePanel.transform.position;
		position.x = -140;
		gamePanel.transform.position = position;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).buttonDown = 49;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).missionUnlock = 0;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).LoadButton();
	}

	/// <summary>
	/// Follows the same steps as NewButton, but hides LoseGamePanel at -101 instead of moving
	/// gamePanel.
	/// </summary>
	public virtual void LoseNewButton()
	{
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).deleteAllSquads();
		GameObject loseGamePanel = GameObject.Find("LoseGamePanel");
		Vector3 position = loseGamePanel.transform.position;
		position.x = -101;
		loseGamePanel.transform.position = position;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).buttonDown = 49;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).missionUnlock = 0;
		((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).LoadButton();
	}

	public virtual void AboutButton()
	{
		string fileName = default(string);
		string campaignInfo = default(string);
		string path = default(string);
		// Builds persistentDataPath/<selected directory>/about.txt, and the title shows that
		// directory name, taken from directories at index selectedDirectory.
		path = Application.persistentDataPath;
		path = path + "/";
		campaignInfo = string.Empty;
		campaignTitleText.Text = ((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).directories[((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).selectedDirectory];
		fileName = path + ((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).directories[((EditorGUIScript)myMainCamera.GetComponent(typeof(EditorGUIScript))).selectedDirectory] + "/about.txt";
		// Only the first line is read; a missing or empty file leaves campaignInfo empty, so the
		// about text shows blank.
		if (System.IO.File.Exists(fileName))
		{
			System.IO.StreamReader file = new System.IO.StreamReader(fileName);
			campaignInfo = file.ReadLine() ?? string.Empty;
			file.Close();
		}
		// Each '|' in that line becomes a line break, so "Intro|Part two" shows as two lines.
		campaignInfo = campaignInfo.Replace("|", "\n");
		campaignText.Text = campaignInfo;
		// The load panel moves to 40 while the about panel comes in at 1; AboutOKButton reverses
		// this by putting loadPanel at -5 and aboutPanel at 40.
		Vector3 loadPosition = loadPanel.transform.position;
		loadPosition.x = 40;
		loadPanel.transform.position = loadPosition;
		Vector3 aboutPosition = aboutPanel.transform.position;
		aboutPosition.x = 1;
		aboutPanel.transform.position = aboutPosition;
	}

	public virtual void AboutOKButton()
	{
		Vector3 loadPosition = loadPanel.transform.position;
		loadPosition.x = -5;
		loadPanel.transform.position = loadPosition;
		Vector3 aboutPosition = aboutPanel.transform.position;
		aboutPosition.x = 40;
		aboutPanel.transform.position = aboutPosition;
	}

	public virtual void RulesButton()
	{
		Vector3 position = rulesPanel.transform.position;
		position.x = 1;
		rulesPanel.transform.position = position;
	}

	public virtual void RulesOKButton()
	{
		Vector3 position = rulesPanel.transform.position;
		// The rules panel hides at 400, not at the 125 used by the help panels.
		position.x = 400;
		rulesPanel.transform.position = position;
	}

	public virtual void Main()
	{
	}
}

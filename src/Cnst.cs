using UnityEngine;

/// <summary>
/// Cnst is just a tag that I made up, it has no meaning by itself in c#, instead it is used to Globally indentify various states of the game,
/// such as CHARACTER_BOB, LEVEL_GAMEPLAY, etc.
/// Cnst can also be used to replace magic numbers and check if the proper "state" is being called, 
/// reducing confusion and errors in the code, such as mixing up Assets and resulting in a unintended result;
/// </summary>
public class Cnst
{		
	// PowerUp ID
	public const string FIRST_TIME_LAUNCHED_V13 = "PP_FirstTimeLaunchedV13";
	public const string FIRST_TIME_LAUNCHED_V12 = "PP_FirstTimeLaunchedV12";
	public const string FIRST_TIME_LAUNCHED_V11 = "PP_FirstTimeLaunchedV11";
/// <summary>
/// Holds seven numbered names plus one unnumbered name at index 7, so its Length is 8 while
/// TOTAL_LEVELS is 7.
/// </summary>
readonly public static string[] LEVEL_NAMES = {"1. Guerrilla Bootcamp", "2. Breach and Clear", "3. Butchefeller Hideout", "4. Canyon of Pain", "5. Bob's Night Out", "6. The Valley of Rupert", "7. The Painful Truth", "Clover World Cup"};
	
	public const string A_ALL_POWERUPS_FOUND = "PPA_AllPowerUpsFound";
	public const string A_TOTAL_ENEMIES_KILLED = "PPA_TotalEnemiesKilled";
	public const string A_LOST_A_LIFE = "PPA_LostALife";
	public const string A_PLAYER_NOT_HIT = "PPA_PlayerNotHit";
	

	// HealthPool Objs
	public const string MAX_HEALTH = "PP_MaxHealth";

	// SaveLoadSecureManager Objs
	public const string MERCENARY = "PP_Arcade";

	// SaveLoadManager Objs
	public const string LAST_USED_IP = "PP_LastUsedIP";
	public const string HEALTH = "PP_Health";
	public const string ACHIEVEMENT_UNLOCKED = "PPA_AchievementUnlocked";
	public const string LIVES = "PP_Lives";
	public const string CURRENT_WEAPON = "PP_CurrentWeapon";

	// Weapon Levels
	public const string WEAPON_A = "PP_WeaponA";
	public const string WEAPON_B = "PP_WeaponB";
	public const string WEAPON_C = "PP_WeaponC";
	
	public const string TOTAL_SCORE = "PP_TotalScore";

	/// <summary>
	/// Each TEMP key is its applied key with PP_ turned into PPT_, e.g. PP_WeaponA and PPT_WeaponA,
	/// so pending and applied values never share a key.
	/// </summary>
	public const string TEMP_WEAPON_A = "PPT_WeaponA";
	public const string TEMP_WEAPON_B = "PPT_WeaponB";
	public const string TEMP_WEAPON_C = "PPT_WeaponC";
	public const string TEMP_LIVES = "PPT_Lives";
	public const string TEMP_TOTAL_SCORE = "PPT_TotalScore";
	public const string TEMP_CURRENT_WEAPON = "PPT_CurrentWeapon";	// Temporal weapon that will be changed by currentweapon only when the save options is in "apply"
	
	public const string TIME_LEVEL = "PP_TimeLevel";
	public const string RANK_LEVEL_L = "PP_RankLevel";

	// Football
	public const string FOOTBALL_PLAYER_SCORE = "PP_FootballPlayerScore";
	public const string FOOTBALL_ENEMY_SCORE = "PP_FootballEnemyScore";
	public const string FOOTBALL_LEVEL_UNLOCKED = "PP_FootballLevelUnlocked";		// If Football Levels have been unlocked by completing at least one gameplay level
	
	public const string TEXT_ABOUT_WIFI = "PP_TextAboutWifi";						// If the text about the wifi level has been shown, to avoid pausing the game on picking first powerup
	public const string CURRENT_RESPAWN = "PP_CurrentRespawn";
	public const string POWERUPS_NUMBER_PICKED = "PP_PowerUpsNumberPicked";
	public const string DAMAGE_DONE = "PP_DamageDone";
	public const string EXTRA_SPAWNED_ENEMIES = "PP_ExtraSpawnedEnemies";
	/// <summary>
	/// The key text ends in New and does not match the constant's name; code that goes through the
	/// constant only ever sees this string.
	/// </summary>
	public const string SCORE_MULTIPLIER = "PP_ScoreMultiplierNew";
	public const string LIVES_LOST = "PP_LivesLost";
	public const string CHARACTER = "PP_Character";
	public const string KEEP_SCORE = "PP_KeepScore";
	public const string DIFFICULTY = "PP_Difficulty";
	public const string AUTO_AIM = "PP_AutoAim";
	public const string CURRENT_LEVEL = "PP_CurrentLevel";
	
	//User Settings Data
	public const string MUSIC_ON = "PP_MusicOn";
	public const string SFX_ON = "PP_SfxOn";
	public const string VFX_ON = "PP_VfxOn";
	public const string SHOW_PADS = "PP_ShowPads";
		
	public const string SCORE = "PP_Score";
	
	public const string TOTAL_MONEY_EARNED = "PP_TotalMoneyEarned";
	
	public const string GAME_IN_PROGRESS = "PP_GameInProgress";
	
	//Extras
	public const string SAVE_SLOT = "PP_SaveSlot";	// Save Slot to be loaded
	public const string JOHN_GORE_UNLOCKED = "PP_JohnGoreUnlocked";		// if John Gore has been unlocked
	
	// Highscores Objs
	public const string HIGHSCORE_EASY = "PP_HighScore_Easy";
	public const string HIGHSCORE_HARD = "PP_HighScore_Hard";
	public const string HIGHSCORE_SURVIVAL_ARCADE = "PP_HighScore_Survival";
	public const string HIGHSCORE_SURVIVAL_WAVE_ATTACK = "PP_HighScore_WaveAttack";
	
	// Level Shop Objs
	public const string WEAPON_PURCHASED = "PPW_Weapon";
	
	// Coop
	public const string NETWORK_COOP = "PP_Network_COOP";
	public const string SPLIT_SCREEN = "PP_Split_Screen";
	public const string COOP = "PP_COOP";
	
	// PowerUp ID - Survival
	public const string SURVIVAL_COOP = "PPS_COOP";
	public const string SURVIVAL_MODE = "PPS_Survival_Mode";
	/// <summary>
	/// Differs from MERCENARY only by the PPS_ prefix against PP_, so the two never share a value.
	/// </summary>
	public const string SURVIVAL_WAVE_MODE = "PPS_Arcade";
	public const string SURVIVAL_SCORE = "PPS_Score";

	// Weapon Levels
	public const string SURVIVAL_WEAPON_A = "PPS_WeaponA";
	public const string SURVIVAL_WEAPON_B = "PPS_WeaponB";
	public const string SURVIVAL_WEAPON_C = "PPS_WeaponC";

	public const string SURVIVAL_IN_PROGRESS = "PPS_SurvivalInProgress";
	public const string SURVIVAL_CHARACTER = "PPS_Character";
	public const string SURVIVAL_CURRENT_WAVE = "PPS_CurrentWave";
	public const string SURVIVAL_TIME_LEVEL = "PPS_TimeLevel";
	public const string SURVIVAL_HEALTH = "PPS_Health";
	public const string SURVIVAL_SPAWN_ENEMIES_CURRENT = "PPS_SpawnEnemiesCurrent";
	public const string SURVIVAL_CURRENT_WEAPON = "PPS_CurrentWeapon";
	public const string SURVIVAL_CURRENT_DIFFICULTY = "PPS_CurrentDifficulty";
	/// <summary>
	/// Uses PPWS_ where the other survival keys use PPS_; it is the survival counterpart of
	/// WEAPON_PURCHASED (PPW_).
	/// </summary>
	public const string SURVIVAL_WEAPON_PURCHASED = "PPWS_Weapon";
	
	// PowerUp 2P ID - Player 2
	public const string P2_CHARACTER = "PP_Character_P2";

	// Weapon Levels
	public const string P2_WEAPON_A = "PP_WeaponA_P2";
	public const string P2_WEAPON_B = "PP_WeaponB_P2";
	public const string P2_WEAPON_C = "PP_WeaponC_P2";
	public const string P2_CURRENT_WEAPON = "PP_CurrentWeapon_P2";
	public const string P2_WEAPON_PURCHASED = "PPW_Weapon_P2";

	/// <summary>
	/// Player 2 keys are the player 1 key with _P2 appended, e.g. PP_TotalScore becomes
	/// PP_TotalScore_P2.
	/// </summary>
	public const string P2_TOTAL_SCORE = "PP_TotalScore_P2";
	public const string P2_TEMP_TOTAL_SCORE = "PPT_TotalScore_P2";
	public const string P2_TEMP_WEAPON_A = "PPT_WeaponA_P2";
	public const string P2_TEMP_WEAPON_B = "PPT_WeaponB_P2";
	public const string P2_TEMP_WEAPON_C = "PPT_WeaponC_P2";
	public const string P2_TEMP_CURRENT_WEAPON = "PPT_CurrentWeapon_P2";	// Temporal weapon that will be changed by currentweapon only when the save options is in "apply"

	// PowerUp 2P ID  - Survival - Player 2
	public const string P2_SURVIVAL_CHARACTER = "PPS_Character_P2";

	// Weapon Levels
	public const string P2_SURVIVAL_WEAPON_A = "PPS_WeaponA_P2";
	public const string P2_SURVIVAL_WEAPON_B = "PPS_WeaponB_P2";
	public const string P2_SURVIVAL_WEAPON_C = "PPS_WeaponC_P2";
	
	public const string P2_SURVIVAL_CURRENT_WEAPON = "PPS_CurrentWeapon_P2";
	public const string P2_SURVIVAL_WEAPON_PURCHASED = "PPWS_Weapon_P2";
	
	public const string P2_SURVIVAL_SCORE = "PPS_Score_P2";
	
	/// <summary>
	/// The OLD_ keys keep per-weapon names apart from the WEAPON_A to WEAPON_C keys, so both sets
	/// of strings stay distinct.
	/// </summary>
	public const string OLD_MACHINEGUN_LEVEL = "PP_MachineGunLevel";
	public const string OLD_ROCKETLAUNCHER_LEVEL = "PP_RocketLauncherLevel";
	public const string OLD_FLAMETHROWER_LEVEL = "PP_FlameThrowerLevel";
	
	public const string OLD_SURVIVAL_MACHINEGUN_LEVEL = "PPS_MachineGunLevel";
	public const string OLD_SURVIVAL_ROCKETLAUNCHER_LEVEL = "PPS_RocketLauncherLevel";
	public const string OLD_SURVIVAL_FLAMETHROWER_LEVEL = "PPS_FlameThrowerLevel";

	public const int GAME_VERSION = 14;

	// Level setup
	public const int TOTAL_LEVELS = 7;
	public const float SURVIVAL_MAX_HEALTH = 1500;	// Player's max health for Survival Mode

	// Layers
	public const int LAYER_DEFAULT 		= 0;
	public const int LAYER_ENVIRONMENT 	= 8;
	public const int LAYER_ENEMIES 		= 11;
	public const int LAYER_PLAYER 		= 12;		// Physical player's body, used for setting its layer and detect stuck when being on a wider collider
	public const int LAYER_DAMAGE_RECEIVER = 13;		// Where a receiver focus the damage, the receiver it is in a safe place
	public const int LAYER_GUI_MAIN 	= 14;
	public const int LAYER_SANDBAGS 	= 15;
	public const int LAYER_CONTROL_PADS = 19;
	public const int LAYER_GUI_SAVE_MENU 		= 24;
	public const int LAYER_GUI_LOADING_SCREEN 	= 25;
	public const int LAYER_GUI_WEAPONS_SHOP 	= 26;
	public const int LAYER_GUI_ERROR_MESSAGES 	= 27;
	
	// Stories.cs Level Rank handling
	public const int LEVEL_RANK_A = 1;
	public const int LEVEL_RANK_B = 2;
	public const int LEVEL_RANK_C = 3;
	
	public const int LEVEL_NEWLY_UNLOCKED = 4; 
	public const int LEVEL_LOCKED = 5;
	
	// Tipical boolean when passing data
	public const int TRUE = 1;
	public const int FALSE = 0;
	
	// Character const
	public const int CHARACTER_NOT_SET = -1;
	/// <summary>
	/// Bob, Gore and Scotsman reach their dead state by adding 3 (0 to 3, 1 to 4, 2 to 5), but
	/// Santa adds 1 (6 to 7), so no single offset covers every character.
	/// </summary>
	public const int CHARACTER_BOB = 0;
	public const int CHARACTER_GORE = 1;
	public const int CHARACTER_SCOTSMAN =2;
	public const int CHARACTER_BOB_DEAD = 3;
	public const int CHARACTER_GORE_DEAD = 4;
	public const int CHARACTER_SCOTSMAN_DEAD = 5;
	public const int CHARACTER_SANTA = 6;
	public const int CHARACTER_SANTA_DEAD = 7;
	
	public const int HARD = 1;
	public const int EASY = 0;

	// Weapon State
	public const int W_NOT_EQUIPPED = 0;	// No Weapon, this will be used when the level has been completed, so the player is in "normal state"
	/// <summary>
	/// Levels of one weapon take consecutive ids, e.g. the rocket launcher runs 4, 5, 6, so its
	/// level is the id minus its L1 id plus one: 6 - 4 + 1 = 3.
	/// </summary>
	public const int W_MACHINEGUN_L1 = 1; 
	public const int W_MACHINEGUN_L2 = 2;
	public const int W_CHAINGUN = 3;
	public const int W_ROCKET_LAUNCHER_L1 = 4; 
	public const int W_ROCKET_LAUNCHER_L2 = 5; 
	public const int W_ROCKET_LAUNCHER_L3 = 6;  
	public const int W_FLAME_THROWER_L1 = 7; 
	public const int W_FLAME_THROWER_L2 = 8;
	public const int W_FLAME_THROWER_L3 = 9;
	public const int W_BASEBALL_BAT_L1 = 10;
	public const int W_BASEBALL_BAT_L2 = 11;
	public const int W_BOMB_L1 = 12;
	public const int W_BOMB_L2 = 13;
	public const int W_MOLOTOV = 14;
	public const int W_CHAINSAW_L1 = 15;
	public const int W_CHAINSAW_L2 = 16;
	public const int W_SHOTGUN_L1 = 17;
	public const int W_SHOTGUN_L2 = 18;
	public const int W_GRENADE_LAUNCHER_L1 = 19;
	public const int W_GRENADE_LAUNCHER_L2 = 20;
	public const int W_UZIS_L1 = 21;
	public const int W_UZIS_L2 = 22;
	public const int W_STICKY_BOW_L1 = 23;
	public const int W_STICKY_BOW_L2 = 24;
	// if adding more check CAP CONST TOO in Cnst.cs or buy is ok but not equip or upgrade

	// Levels
	public const string LEVEL_GAME_OVER = "GameOver";
	public const string LEVEL_STORY_END = "StoryEnd";
	public const string LEVEL_GAMEPLAY = "GamePlay";
	public const string LEVEL_MAIN_MENU = "MainMenu";
	public const string LEVEL_LEVEL_SELECT_MENU = "LevelSelectMenu";
	
	// Character names
	public const string CHARACTER_BOB_NAME = "Bob";
	public const string CHARACTER_GORE_NAME = "John";
	public const string CHARACTER_SCOTSMAN_NAME = "Rob";
	public const string CHARACTER_SANTA_NAME = "Santa";

	/// <summary>
	/// The \n splits each full name over two lines of text.
	/// </summary>
	public const string CHARACTER_BOB_FULL_NAME = "Guerrilla\nBob";
	public const string CHARACTER_GORE_FULL_NAME = "John\nGore";
	public const string CHARACTER_SCOTSMAN_FULL_NAME = "Rob\nMcBang";
	public const string CHARACTER_SANTA_FULL_NAME = "Santa\nBob";

	// Tips
	public const string TIP1 = "Tip: The flamethrower is most effective for\nclose range and enemies hiding behind cover";
	public const string TIP2 = "Tip: Try Survival Mode for non-stop action!";
	public const string TIP3 = "Tip: In Mercenary Mode,\ncollect $ to improve your arsenal";
	public const string TIP4 = "Tip: Your game progress is saved\nautomatically and you can resume anytime";
	public const string TIP5 = "Tip: If you're up to the challenge,\nwhy don’t you try the hard difficulty setting?";
	public const string TIP6 = "Tip: The rocket launcher does\nthe most damage, over a wide area";
	public const string TIP7 = "Tip: If you use a weapon for too long,\nit will overheat";
	public const string TIP8 = "Tip: Upgrading your weapons\nmakes you shoot faster and do more damage";
	public const string TIP9 = "Tip: The Chaingun is\nthe meanest weapon you can get";
	public const string TIP10 = "Tip: The Molotov Cocktail has no Vodka,\nbut burns everything down";
	public const string TIP11= "Tip: In CO-OP mode, you can kill a boss\neasier, if you shoot him from behind";
	public const string TIP12= "Tip: In CO-OP mode, you can use\nyour dead body to shield your friend";
	public const string TIP13= "Tip: You can use any saved slot to load\na multiplayer game, or a singleplayer one";
	public const string TIP14 = "";
	/// <summary>
	/// Kept apart from the TIPn strings, which run to TIP14, so adding a tip string does not change
	/// this count.
	/// </summary>
	public const int TIPS_NUMBER = 10;
	
	// Time to wait when you have clicked a simple button 
	public const float BUTTON_CLICKED_TIME = 0.3f;
	
	// Network
	public const int DEFAULT_NETWORK_GROUP = 0;	// Only using one group, this group belongs to everybody, players, enemies, walls
	
	// Enemies
	public const float TIME_CAN_SPAWN_DEMOLITION = 60; // seconds
	public const float TIME_CAN_SPAWN_BOMBER = 120; // seconds
	public const float TIME_CAN_SPAWN_FLAMER = 180; // seconds
}

/*
 * Gathers the game's integer id codes, two float scale factors, two tag names and a character
 * record struct in one MonoBehaviour. Subclasses such as PlayerManager can use them without
 * qualification, and other code can read them as _ConstData.NAME. Every const is implicitly
 * static, so reading one needs no instance or scene object. The ids are grouped by prefix into
 * separate numeric ranges, and no two int constants here share a value, so an id from one group
 * never equals an id from another. The struct is the only type here that holds instance data.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// Each const is compiled into the code that reads it, so a changed value takes effect only once
/// that code is rebuilt. An int already stored in a serialized field keeps the old number.
/// </summary>
public class _ConstData : MonoBehaviour
{
    /// <summary>
    /// Map tile codes are one- or two-digit values and stay below every other int constant here.
    /// The tens digit groups them: 0 for start, end and road, 1 for items, 2 for victims, 3 and 4
    /// for zombies, and 5 to 9 for walls, barriers and the blank tile.
    /// </summary>
    public const int MAP_TILE_START                     = 1;
    public const int MAP_TILE_END                       = 2;
    public const int MAP_TILE_ROAD                      = 3;

    /// <summary>
    /// Item tiles take 11 to 13; the rest of the ten is unused.
    /// </summary>
    public const int MAP_TILE_ITEM_COIN                 = 11;
    public const int MAP_TILE_ITEM_WEAPON               = 12;
    public const int MAP_TILE_ITEM_CLOCK                = 13;

    /// <summary>
    /// Victim tiles take only 21 and 22.
    /// </summary>
    public const int MAP_TILE_VICTIM_LADY_01            = 21;
    public const int MAP_TILE_VICTIM_MAN_01             = 22;

    /// <summary>
    /// MAP_TILE_ZOMBIE_01 at 31 stands alone, while the directional zombie tiles that follow share
    /// one direction order: left, up, right, down.
    /// </summary>
    public const int MAP_TILE_ZOMBIE_01                 = 31;
    /// <summary>
    /// Each directional group is a base plus an offset: left +0, up +1, right +2, down +3. HALF
    /// starts at 32, so HALF_DOWN is 32 + 3 = 35.
    /// </summary>
    public const int MAP_TILE_ZOMBIE_HALF_LEFT          = 32;
    public const int MAP_TILE_ZOMBIE_HALF_UP            = 33;
    public const int MAP_TILE_ZOMBIE_HALF_RIGHT         = 34;
    public const int MAP_TILE_ZOMBIE_HALF_DOWN          = 35;
    /// <summary>
    /// GAS follows directly at 36, so GAS_RIGHT is 36 + 2 = 38.
    /// </summary>
    public const int MAP_TILE_ZOMBIE_GAS_LEFT           = 36;
    public const int MAP_TILE_ZOMBIE_GAS_UP             = 37;
    public const int MAP_TILE_ZOMBIE_GAS_RIGHT          = 38;
    public const int MAP_TILE_ZOMBIE_GAS_DOWN           = 39;
    /// <summary>
    /// BLOOD starts at 42, not 40, and codes 40 and 41 are unused. The step from GAS_LEFT to
    /// BLOOD_LEFT is therefore 6, while HALF to GAS is 4, so arithmetic across groups cannot assume
    /// even spacing.
    /// </summary>
    public const int MAP_TILE_ZOMBIE_BLOOD_LEFT         = 42;
    public const int MAP_TILE_ZOMBIE_BLOOD_UP           = 43;
    public const int MAP_TILE_ZOMBIE_BLOOD_RIGHT        = 44;
    public const int MAP_TILE_ZOMBIE_BLOOD_DOWN         = 45;

    /// <summary>
    /// Tiles 51-53, 61-63 and 71-73 form a 3x3 pattern. The tens digit follows the named row
    /// (front, side, bottom) and the units digit the column (left, middle, right), with
    /// MAP_TILE_BLANK at the centre as 62. For example, 73 is row 7, column 3: the right bottom
    /// corner.
    /// </summary>
    public const int MAP_TILE_WALL_LEFT_FRONT_CORNER            = 51;
    public const int MAP_TILE_WALL_FRONT_NORMAL_01              = 52;
    public const int MAP_TILE_WALL_RIGHT_FRONT_CORNER           = 53;
    /// <summary>
    /// Barriers fill 54 to 58 in the front-wall row. The desk alone has two codes, 55 for _L and 56
    /// for _R, while the couch and each scraps tile have one.
    /// </summary>
    public const int MAP_TILE_BARRIER_COUCH_1x1                 = 54;
    public const int MAP_TILE_BARRIER_DESK_1x2_L                = 55;
    public const int MAP_TILE_BARRIER_DESK_1x2_R                = 56;
    public const int MAP_TILE_BARRIER_SCRAPS_1x1_01             = 57;
    public const int MAP_TILE_BARRIER_SCRAPS_1x1_02             = 58;

    public const int MAP_TILE_WALL_LEFT_NORMAL_01               = 61;
    public const int MAP_TILE_BLANK                             = 62;
    public const int MAP_TILE_WALL_RIGHT_NORMAL_01              = 63;

    public const int MAP_TILE_WALL_LEFT_BOTTOM_CORNER           = 71;
    public const int MAP_TILE_WALL_BOTTOM_NORMAL                = 72;
    public const int MAP_TILE_WALL_RIGHT_BOTTOM_CORNER          = 73;

    /// <summary>
    /// Codes 81-83 and 91-92 extend the tens-row pattern: 81 and 82 are the UP pair, 91 and 92 the
    /// DOWN pair, and the window takes 83.
    /// </summary>
    public const int MAP_TILE_WALL_SQUARE_LEFT_UP               = 81;
    public const int MAP_TILE_WALL_SQUARE_Right_UP              = 82;
    public const int MAP_TILE_WALL_FRONT_WINDOW_RIGHT           = 83;

    public const int MAP_TILE_WALL_SQUARE_LEFT_DOWN             = 91;
    public const int MAP_TILE_WALL_SQUARE_RIGHT_DOWN            = 92;

    /// <summary>
    /// Touch pointer events take 10001 to 10003 in the order press, release, move.
    /// </summary>
    public const int TOUCH_POINTER_PRESS_EVENT                  = 10001;
    public const int TOUCH_POINTER_RELEASE_EVENT                = 10002;
    public const int TOUCH_POINTER_MOVE_EVENT                   = 10003;

    /// <summary>
    /// READY_STATE values 10011 to 10014 sit between the touch events and the MONSTER_STATE range,
    /// which starts at 10101.
    /// </summary>
    public const int READY_STATE_TITLE                          = 10011;
    public const int READY_STATE_TITLE_END                      = 10012;
    public const int READY_STATE_DEFAULT                        = 10013;
    public const int READY_STATE_POPUP                          = 10014;

    /// <summary>
    /// The first GAME_STATE block runs without gaps from 9006 to 9051, 46 values; no constant here
    /// uses 9000 to 9005.
    /// </summary>
    public const int GAME_STATE_SELECT_STAGE_START              = 9006;
    public const int GAME_STATE_SELECT_STAGE_ING                = 9007;
    public const int GAME_STATE_SELECT_STAGE_END                = 9008;
    public const int GAME_STATE_BLANK                           = 9009;
    public const int GAME_STATE_INTRO_START                     = 9010;
    public const int GAME_STATE_INTRO_ING                       = 9011;
    public const int GAME_STATE_INTRO_WAIT                      = 9012;
    public const int GAME_STATE_CHEARACTER_SELECT_START         = 9013;
    public const int GAME_STATE_CHEARACTER_SELECT_ING           = 9014;
    public const int GAME_STATE_MAP_SELECT_START                = 9015;
    public const int GAME_STATE_MAP_SELECT_ING                  = 9016;
    public const int GAME_STATE_TUTORIAL                        = 9017;
    public const int GAME_STATE_READY                           = 9018;
    public const int GAME_STATE_READY_END                       = 9019;
    public const int GAME_STATE_PLAY                            = 9020;
    public const int GAME_STATE_PAUSE                           = 9021;
    public const int GAME_STATE_SUCCESS                         = 9022;
    public const int GAME_STATE_OVER_START                      = 9023;
    public const int GAME_STATE_OVER                            = 9024;
    public const int GAME_STATE_LEVEL_UP                        = 9025;
    public const int GAME_STATE_WAVE_CLEAR                      = 9026;
    public const int GAME_STATE_CHARACTER_GACHA_START           = 9027;
    public const int GAME_STATE_CHARACTER_GACHA_ING             = 9028;
    public const int GAME_STATE_CHARACTER_GACHA_END             = 9029;
    public const int GAME_STATE_RESTART                         = 9030;
    public const int GAME_STATE_STAGE_CLEAR                     = 9031;
    public const int GAME_STATE_STAGE_CLEAR_END                 = 9032;
    public const int GAME_STATE_SETTING                         = 9033;
    public const int GAME_STATE_PURCHASE_KEY                    = 9034;
    public const int GAME_STATE_EVERY_PLAY                      = 9035;
    public const int GAME_STATE_RANKING                         = 9036;
    public const int GAME_STATE_POPUP_ON_MAIN                   = 9037;
    public const int GAME_STATE_POPUP_ON_FAIL                   = 9038;
    public const int GAME_STATE_POPUP_ON_MAIN_KEY               = 9039;
    public const int GAME_STATE_POPUP_ON_CROSSPROMOTION         = 9040;
    public const int GAME_STATE_POPUP_ON_CREDITS                = 9041;
    public const int GAME_STATE_RANK_CHARACTER                  = 9042;
    public const int GAME_STATE_SUGGEST_PREMINUM_CHARACTER      = 9043;
    public const int GAME_STATE_FREE_AD                         = 9044;
    public const int GAME_STATE_COUPON                          = 9045;
    public const int GAME_STATE_ALERT                           = 9046;
    public const int GAME_STATE_POPUP_ON_VIDEO_REWARD           = 9047;
    public const int GAME_STATE_POPUP_ON_COUPON_REWARD          = 9048;
    public const int GAME_STATE_HOME_PAUSE                      = 9049;
    public const int GAME_STATE_INTERNET_POPUP_ON               = 9050;
    public const int GAME_STATE_TITLE                           = 9051;

    /// <summary>
    /// A second GAME_STATE block restarts at 9101 and runs to 9127 without gaps, 27 values, leaving
    /// 9052 to 9100 free between the blocks.
    /// </summary>
    public const int GAME_STATE_TUTORIAL_STANDBY                = 9101;
    public const int GAME_STATE_TUTORIAL_WAIT_SHOOTING          = 9102;
    public const int GAME_STATE_TUTORIAL_GUNT_TEXTURE           = 9103;
    public const int GAME_STATE_TUTORIAL_TEXTURE                = 9104;
    public const int GAME_STATE_TUTORIAL_END                    = 9105;
    public const int GAME_STATE_STAGE_REPLAYING                 = 9106;
    public const int GAME_STATE_STAGE_RESPAWN_MINION            = 9107;
    public const int GAME_STATE_STAGE_WAIT                      = 9108;
    public const int GAME_STATE_STAGE_START_MINION              = 9109;
    public const int GAME_STATE_STAGE_START_NONPLAY             = 9110;
    public const int GAME_STATE_STAGE_END_COUNTING              = 9111;
    public const int GAME_STATE_STAGE_IDLE_BUTTONS              = 9112;
    public const int GAME_STATE_STAGE_CLICK_DELAY               = 9113;
    public const int GAME_STATE_STAGE_AD_BUTTON                 = 9114;
    public const int GAME_STATE_STAGE_RESET_DELAY               = 9115;
    public const int GAME_STATE_STAGE_END_WAIT                  = 9116;
    public const int GAME_STATE_STAGE_FAILURE                   = 9117;
    public const int GAME_STATE_CHARACTER_GACHA_READY           = 9118;
    public const int GAME_STATE_CHARACTER_GACHA_RESULT_BTN      = 9119;
    public const int GAME_STATE_CHARACTER_GACHA_DURINGBTN       = 9120;
    public const int GAME_STATE_CHARACTER_GACHA_USER_RETURN     = 9121;
    public const int GAME_STATE_CHARACTER_GACHA_RESULT_CONFIRM  = 9122;
    public const int GAME_STATE_ANGEL_GACHA_READY               = 9123;
    public const int GAME_STATE_STORE_BTN_READY                 = 9124;
    public const int GAME_STATE_STORE_BTN_CONFIRM               = 9125;
    public const int GAME_STATE_STORE_BTN_RESULT                = 9126;
    public const int GAME_STATE_MISSION_UPDATE                  = 9127;

    /// <summary>
    /// Monster states run from 10101 to 10118 without gaps, 18 values, starting with
    /// MONSTER_STATE_BLANK.
    /// </summary>
    public const int MONSTER_STATE_BLANK                        = 10101;
    public const int MONSTER_STATE_IDLE                         = 10102;
    public const int MONSTER_STATE_CREATE                       = 10103;
    public const int MONSTER_STATE_UP_DOWN_START                = 10104;
    public const int MONSTER_STATE_UP_DOWN_ING                  = 10105;
    public const int MONSTER_STATE_REMOVE                       = 10106;
    public const int MONSTER_STATE_MOVE                         = 10107;
    public const int MONSTER_STATE_STAND_UP                     = 10108;
    public const int MONSTER_STATE_SIT_DOWN                     = 10109;
    public const int MONSTER_STATE_ATTACKED_START               = 10110;
    public const int MONSTER_STATE_ATTACKED_ING                 = 10111;
    public const int MONSTER_STATE_TURN_LEFT                    = 10112;
    public const int MONSTER_STATE_TURN_RIGHT                   = 10113;
    public const int MONSTER_STATE_ATTACK_START                 = 10114;
    public const int MONSTER_STATE_ATTACK_ING                   = 10115;
    public const int MONSTER_STATE_ATTACK_END                   = 10116;
    public const int MONSTER_STATE_ING_REMOVE                   = 10117;
    public const int MONSTER_STATE_STEPPED                      = 10118;

    /// <summary>
    /// MOVE_DIRECTION_NULL is the base 11150, and the directions follow as 11151 to 11155 in the
    /// order forward, right, back, left, bottom. Subtracting MOVE_DIRECTION_NULL gives 1 to 5; for
    /// example, LEFT minus NULL is 4.
    /// </summary>
    public const int MOVE_DIRECTION_NULL                        = 11150;
    public const int MOVE_DIRECTION_FORWARD                     = 11151;
    public const int MOVE_DIRECTION_RIGHT                       = 11152;
    public const int MOVE_DIRECTION_BACK                        = 11153;
    public const int MOVE_DIRECTION_LEFT                        = 11154;
    public const int MOVE_DIRECTION_BOTTOM                      = 11155;

    /// <summary>
    /// The first three B_MANAGER states are 20131 to 20133; the next ones jump to 20169.
    /// </summary>
    public const int B_MANAGER_STATE_IDLE                       = 20131;
    public const int B_MANAGER_STATE_WAIT_MOVE                  = 20132;
    public const int B_MANAGER_STATE_WAIT_MOVE_END              = 20133;
    public const int B_MANAGER_STATE_ADD_BLANK                  = 20169;
    public const int B_MANAGER_STATE_REMOVE_LINE                = 20170;
    /// <summary>
    /// MANAGER_STATE_ADD_END has no B_ prefix but takes 20171, the value right after
    /// B_MANAGER_STATE_REMOVE_LINE, so a search by that prefix alone misses it.
    /// </summary>
    public const int MANAGER_STATE_ADD_END                      = 20171;

    /// <summary>
    /// TYPE_WALL and TYPE_BLANK are 50099 and 50100, the two values just below the first
    /// MINION_TYPE code.
    /// </summary>
    public const int TYPE_WALL                                  = 50099;
    public const int TYPE_BLANK                                 = 50100;

    /// <summary>
    /// MINION_TYPE codes 50101 to 50138 have no gaps, 38 values, so each is 50100 plus its position
    /// in the list. For example, MINION_TYPE_RED is third and equals 50103.
    /// </summary>
    public const int MINION_TYPE_SECURITY                       = 50101;
    public const int MINION_TYPE_YELLOW                         = 50102;
    public const int MINION_TYPE_RED                            = 50103;
    public const int MINION_TYPE_BLUE                           = 50104;
    public const int MINION_TYPE_GREEN                          = 50105;
    public const int MINION_TYPE_ANGEL                          = 50106;
    public const int MINION_TYPE_DEVIL                          = 50107;
    public const int MINION_TYPE_CHAINSAWER                     = 50108;
    public const int MINION_TYPE_MIGHTRANGER_BLACK              = 50109;
    public const int MINION_TYPE_MIGHTRANGER_BLUE               = 50110;
    public const int MINION_TYPE_MIGHTRANGER_PINK               = 50111;
    public const int MINION_TYPE_MIGHTRANGER_RED                = 50112;
    public const int MINION_TYPE_MIGHTRANGER_YELLOW             = 50113;
    public const int MINION_TYPE_PUTIN                          = 50114;
    public const int MINION_TYPE_TRUMP                          = 50115;
    public const int MINION_TYPE_OBAMA                          = 50116;
    public const int MINION_TYPE_SUPREME                        = 50117;
    public const int MINION_TYPE_RUNNER                         = 50118;
    public const int MINION_TYPE_SKELLY                         = 50119;
    public const int MINION_TYPE_FOOTBALLPLAYER                 = 50120;
    public const int MINION_TYPE_LIBRE                          = 50121;
    public const int MINION_TYPE_PEANUTMAN                      = 50122;
    public const int MINION_TYPE_CHICKENMAN                     = 50123;
    public const int MINION_TYPE_GOLDSKLLY                      = 50124;
    public const int MINION_TYPE_MRSUSHI                        = 50125;
    public const int MINION_TYPE_NACHOS                         = 50126;
    public const int MINION_TYPE_NURSE                          = 50127;
    public const int MINION_TYPE_BASEBALL                       = 50128;
    public const int MINION_TYPE_ROADMAN                        = 50129;
    public const int MINION_TYPE_CHEF                           = 50130;
    public const int MINION_TYPE_MAN_OF_SKIN                    = 50131;
    public const int MINION_TYPE_ASTRONAUT                      = 50132;
    public const int MINION_TYPE_SUPERROBOT                     = 50133;
    public const int MINION_TYPE_SWAT                           = 50134;
    public const int MINION_TYPE_TIMBERMAN                      = 50135;
    public const int MINION_TYPE_COLONEL                        = 50136;
    public const int MINION_TYPE_POLICEMAN                      = 50137;
    public const int MINION_TYPE_SAMURAI                        = 50138;
    /// <summary>
    /// The SURVIVOR types restart at 50500 and run to 50505, so a range test over 50101-50138
    /// leaves them out. OFFICELADY_01 takes 50502, between OFFICEMAN_02 and OFFICEMAN_03.
    /// </summary>
    public const int MINION_TYPE_SURVIVOR_OFFICEMAN_01          = 50500;
    public const int MINION_TYPE_SURVIVOR_OFFICEMAN_02          = 50501;
    public const int MINION_TYPE_SURVIVOR_OFFICELADY_01         = 50502;
    public const int MINION_TYPE_SURVIVOR_OFFICEMAN_03          = 50503;
    public const int MINION_TYPE_SURVIVOR_OFFICEMAN_04          = 50504;
    public const int MINION_TYPE_SURVIVOR_OFFICEMAN_05          = 50505;

    /// <summary>
    /// EFFECT_DAMAGED_PLAYER, 50200, falls in the gap between the two MINION_TYPE ranges.
    /// </summary>
    public const int EFFECT_DAMAGED_PLAYER                      = 50200;

    /// <summary>
    /// TYPE_NOT_MOVE_OBJ, 51000, sits alone below the 511xx-513xx codes that follow.
    /// </summary>
    public const int TYPE_NOT_MOVE_OBJ                          = 51000;

    public const int TYPE_CASTLE_WALL                           = 51112;
    /// <summary>
    /// Several animal groups share their last two digits: FROG 13, OWL 14, DEER 15, WOLF 16, BEAR
    /// 17 and OCTO 18. This holds here in 512xx, in the FOREST_MONSTER codes plus
    /// MONSTER_TYPE_FIX_OCTO at 513xx, and in BOSS_MONSTER_TYPE at 531xx. For example, the three
    /// frog codes are 51213, 51313 and 53113.
    /// </summary>
    public const int MAP_FOREST_FROG                            = 51213;
    public const int MAP_FOREST_OWL                             = 51214;
    public const int MAP_FOREST_DEER                            = 51215;
    public const int MAP_FOREST_WOLF                            = 51216;
    public const int MAP_FOREST_BEAR                            = 51217;
    public const int MAP_ICE_OCTO                               = 51218;

    /// <summary>
    /// Adding 100 to a MAP_ animal code gives the same-suffix code in this group. For example,
    /// MAP_FOREST_WOLF 51216 + 100 = 51316, and MAP_ICE_OCTO 51218 + 100 = MONSTER_TYPE_FIX_OCTO,
    /// 51318.
    /// </summary>
    public const int FOREST_MONSTER_TYPE_SPRING_FROG            = 51313;
    public const int FOREST_MONSTER_TYPE_SPRING_OWL             = 51314;
    public const int FOREST_MONSTER_TYPE_SPRING_DEER            = 51315;
    public const int FOREST_MONSTER_TYPE_SPRING_WOLF            = 51316;
    public const int FOREST_MONSTER_TYPE_SPRING_BEAR            = 51317;
    public const int MONSTER_TYPE_FIX_OCTO                      = 51318;

    /// <summary>
    /// MONSTER_TYPE codes continue the same 513xx run straight after MONSTER_TYPE_FIX_OCTO, from
    /// 51319 to 51331 without gaps, 13 values.
    /// </summary>
    public const int MONSTER_TYPE_CHICKEN                       = 51319;
    public const int MONSTER_TYPE_STAND_ZOMBIE_01               = 51320;
    public const int MONSTER_TYPE_STAND_ZOMBIE_02               = 51321;
    public const int MONSTER_TYPE_HALF_ZOMBIE                   = 51322;
    public const int MONSTER_TYPE_GAS_ZOMBIE                    = 51323;
    public const int MONSTER_TYPE_BLOOD_ZOMBIE                  = 51324;
    public const int MONSTER_TYPE_BASIC_ZOMBIE_01               = 51325;
    public const int MONSTER_TYPE_BASIC_ZOMBIE_02               = 51326;
    public const int MONSTER_TYPE_BASIC_ZOMBIE_03               = 51327;
    public const int MONSTER_TYPE_BASIC_ZOMBIE_04               = 51328;
    public const int MONSTER_TYPE_BASIC_ZOMBIE_05               = 51329;
    public const int MONSTER_TYPE_MID_BOSS_SLIME                = 51330;
    public const int MONSTER_TYPE_FINAL_BOSS_SLIME              = 51331;

    /// <summary>
    /// Particle ids run from 52101 to 52122 without gaps, 22 values.
    /// </summary>
    public const int PARTICLE_HIT_RAINBOW_01                    = 52101;
    public const int PARTICLE_RED_WAVE_EXPLOSION                = 52102;
    public const int PARTICLE_SMOKE_ON_GROUND                   = 52103;
    public const int PARTICLE_BLUE_ICE_AIR                      = 52104;
    public const int PARTICLE_FLAME_ROUND                       = 52105;
    public const int PARTICLE_BLACK_EXPLOSION_SMALL             = 52106;
    public const int PARTICLE_DIZZY                             = 52107;
    public const int PARTICLE_CARTOON_GAS                       = 52108;
    public const int PARTICLE_CARTOON_SMALL_GAS                 = 52109;
    public const int PARTICLE_BLOOD_SPLATTER                    = 52110;
    public const int PARTICLE_SMOKE_PUFF                        = 52111;
    public const int PARTICLE_BLUE_BLOOD_SPLATTER               = 52112;
    public const int PARTICLE_BLUE_FLAME_ROUND                  = 52113;
    public const int PARTICLE_SPARKLING                         = 52114;
    public const int PARTICLE_CHAINSAW_FLAMES                   = 52115;
    public const int PARTICLE_DUST_LOOP                         = 52116;
    public const int PARTICLE_MUZZLE_FLASH                      = 52117;
    public const int PARTICLE_BLOOD_ACID                        = 52118;
    public const int PARTICLE_GACHA_FIREWORK                    = 52119;
    public const int PARTICLE_SAKURA                            = 52120;
    public const int PARTICLE_ROBOT_BOOST                       = 52121;
    public const int PARTICLE_MANOFSKIN_BOOST                   = 52122;

    /// <summary>
    /// BOSS_MONSTER_TYPE codes are the matching 513xx codes plus 1800. For example, WALK_BEAR 53117
    /// is 51317 + 1800, and OCTO 53118 is MONSTER_TYPE_FIX_OCTO + 1800.
    /// </summary>
    public const int BOSS_MONSTER_TYPE_WALK_FROG                = 53113;
    public const int BOSS_MONSTER_TYPE_WALK_OWL                 = 53114;
    public const int BOSS_MONSTER_TYPE_WALK_DEER                = 53115;
    public const int BOSS_MONSTER_TYPE_WALK_WOLF                = 53116;
    public const int BOSS_MONSTER_TYPE_WALK_BEAR                = 53117;
    public const int BOSS_MONSTER_TYPE_OCTO                     = 53118;

    /// <summary>
    /// The MIDDLE_MONSTER animal codes are shifted by one against the other animal groups.
    /// ZOMBIE_WALK takes 53211, so FROG_WALK is 53212, ending in 12 rather than 13. A fixed offset
    /// from a BOSS or FOREST code therefore does not land on the same animal here.
    /// </summary>
    public const int MIDDLE_MONSTER_TYPE_ZOMBIE_WALK            = 53211;
    public const int MIDDLE_MONSTER_TYPE_FROG_WALK              = 53212;
    public const int MIDDLE_MONSTER_TYPE_OWL_WALK               = 53213;
    public const int MIDDLE_MONSTER_TYPE_DEER_WALK              = 53214;
    public const int MIDDLE_MONSTER_TYPE_WOLF_WALK              = 53215;
    public const int MIDDLE_MONSTER_TYPE_BEAR_WALK              = 53216;

    /// <summary>
    /// The four suit-named middle monsters continue the run at 53217 to 53220 without a gap.
    /// </summary>
    public const int MIDDLE_MONSTER_TYPE_CLOVER                 = 53217;
    public const int MIDDLE_MONSTER_TYPE_SPADE                  = 53218;
    public const int MIDDLE_MONSTER_TYPE_DIAMOND                = 53219;
    public const int MIDDLE_MONSTER_TYPE_HEART                  = 53220;

    /// <summary>
    /// Audio effect ids run from 55101 to 55127 without gaps, 27 values.
    /// </summary>
    public const int AUDIO_EFFECT_PLAYER_TURN                   = 55101;
    public const int AUDIO_EFFECT_TIME_COUNTDOWN                = 55102;
    public const int AUDIO_EFFECT_TAKE_VICTIM                   = 55103;
    public const int AUDIO_EFFECT_PLAYER_DYING                  = 55104;
    public const int AUDIO_EFFECT_OPEN_DOOR                     = 55105;
    public const int AUDIO_EFFECT_LEVEL_UP                      = 55106;
    public const int AUDIO_EFFECT_GET_COIN                      = 55107;
    public const int AUDIO_EFFECT_ZOMBIE_DIE                    = 55108;
    public const int AUDIO_EFFECT_VICTIM_MALE_SAVE              = 55109;
    public const int AUDIO_EFFECT_VICTIM_EXIT                   = 55110;
    public const int AUDIO_EFFECT_FLOOR_MOVE                    = 55111;
    public const int AUDIO_EFFECT_BOOST                         = 55112;
    public const int AUDIO_EFFECT_MACHINE_PLAYING               = 55113;
    public const int AUDIO_EFFECT_MACHINE_WINNING               = 55114;
    public const int AUDIO_EFFECT_ZOMBIE_EAT                    = 55115;
    public const int AUDIO_EFFECT_SLASH                         = 55116;
    public const int AUDIO_EFFECT_ZOMBIE_STEPPED                = 55117;
    public const int AUDIO_EFFECT_BUTTON                        = 55118;
    public const int AUDIO_EFFECT_BUTTON_ALERT                  = 55119;
    public const int AUDIO_EFFECT_COIN_DROP                     = 55120;
    public const int AUDIO_EFFECT_OPEN_CHAIN_LOCKER             = 55121;
    public const int AUDIO_EFFECT_VICTIM_FEMALE_SAVE            = 55122;
    public const int AUDIO_EFFECT_SHOOT_GUN                     = 55123;
    public const int AUDIO_EFFECT_ELEVATOR_BELL                 = 55124;
    public const int AUDIO_EFFECT_ELEVATOR_OPEN_DOOR            = 55125;
    public const int AUDIO_EFFECT_CHAINSAW                      = 55126;
    public const int AUDIO_EFFECT_DRUM                          = 55127;

    /// <summary>
    /// Item ids span 61110 to 61119, but the weapons are not contiguous. ITEM_KEY at 61111 sits
    /// between AXE and BAT, so a range test over 61110-61114 would take the key in as well.
    /// </summary>
    public const int ITEM_WEAPON_AXE                            = 61110;
    public const int ITEM_KEY                                   = 61111;
    public const int ITEM_WEAPON_BAT                            = 61112;
    public const int ITEM_WEAPON_KATANA                         = 61113;
    public const int ITEM_WEAPON_CHAINSAW                       = 61114;
    public const int ITEM_SHOTGUN_BULLET                        = 61115;
    public const int ITEM_BEAMSAVOR                             = 61116;
    public const int ITEM_AMMOBOX                               = 61117;
    public const int ITEM_NARROW_SIGHT                          = 61118;
    public const int ITEM_SWAT_BOMB                             = 61119;

    /// <summary>
    /// Item states take 61210 to 61216, seven values in their own 612xx range.
    /// </summary>
    public const int ITEM_STATE_CREATE                          = 61210;
    public const int ITEM_STATE_ON_GROUND                       = 61211;
    public const int ITEM_STATE_TAKE                            = 61212;
    public const int ITEM_STATE_BLANK                           = 61213;
    public const int ITEM_STATE_MOVE_BULLET                     = 61214;
    public const int ITEM_STATE_MOVE                            = 61215;
    public const int ITEM_STATE_CHAINSAW                        = 61216;

    /// <summary>
    /// FLOOR_NUM_n equals FLOOR_NUM_0 + n, so subtraction gives the digit back: 61317 - 61310 = 7.
    /// A digit d maps to FLOOR_NUM_0 + d only for 0 to 9, and 61320 and above has no constant.
    /// </summary>
    public const int FLOOR_NUM_0                                = 61310;
    public const int FLOOR_NUM_1                                = 61311;
    public const int FLOOR_NUM_2                                = 61312;
    public const int FLOOR_NUM_3                                = 61313;
    public const int FLOOR_NUM_4                                = 61314;
    public const int FLOOR_NUM_5                                = 61315;
    public const int FLOOR_NUM_6                                = 61316;
    public const int FLOOR_NUM_7                                = 61317;
    public const int FLOOR_NUM_8                                = 61318;
    public const int FLOOR_NUM_9                                = 61319;

    /// <summary>
    /// The three floor lock values, 61410 to 61412, start one hundred above FLOOR_NUM_0.
    /// </summary>
    public const int FLOOR_LOCK                                 = 61410;
    public const int FLOOR_UNLOCK_PLAYING                       = 61411;
    public const int FLOOR_UNLOCK_CLEAR                         = 61412;

    /// <summary>
    /// LOCK_STATE has only two values, 70001 and 70002.
    /// </summary>
    public const int LOCK_STATE_IDLE                            = 70001;
    public const int LOCK_STATE_UNLOCK                          = 70002;

    /// <summary>
    /// MAP_FOREST is 900001, and each stage code is 900100 plus the stage number, e.g.
    /// NORMAL_MAP_000_STAGE_04 = 900104. These six-digit values are the largest ids in the class.
    /// </summary>
    public const int MAP_FOREST                                 = 900001;
    public const int NORMAL_MAP_000_STAGE_01                    = 900101;
    public const int NORMAL_MAP_000_STAGE_02                    = 900102;
    public const int NORMAL_MAP_000_STAGE_03                    = 900103;
    public const int NORMAL_MAP_000_STAGE_04                    = 900104;
    public const int NORMAL_MAP_000_STAGE_05                    = 900105;
    public const int NORMAL_MAP_000_STAGE_06                    = 900106;

    /// <summary>
    /// Each of the two float scale factors is named by ten times its value: SCALE05 is 0.5 and
    /// SCALE10 is 1.0.
    /// </summary>
    public const float SCALE05                                  = 0.5f;
    public const float SCALE10                                  = 1.0f;

    /// <summary>
    /// Tags compare as exact, case-sensitive text, and Unity accepts only tag names defined in the
    /// project's tag list, so these strings must match that list.
    /// </summary>
    public const string TAG_NAME_PREVIEW_MINION                 = "PreviewMinion";
    public const string TAG_NAME_FLOOR_RANK                     = "FloorRank";
    /// <summary>
    /// This is a value type: assigning or passing one copies all nine fields, so changing n_Level
    /// on a copy leaves the original untouched. A default instance has every number at 0 and s_Name
    /// null.
    /// </summary>
    public struct g_Character_Struct
    {
        public int n_TypeNum;
        public string s_Name;
        public int n_Level;
        /// <summary>
        /// The speed and boost floats have no range checks; the constructor stores whatever it is
        /// given.
        /// </summary>
        public float f_Speed;
        public float f_BoostSpeed;
        public float f_BoostTime;
        public int n_unLocked;
        public int n_Preminum;
        public int n_Percent;
        /// <summary>
        /// Parameters follow the field order, so positional calls must give the type number, name,
        /// level, speed, boost speed and boost time, then n_unLocked, n_Preminum and n_Percent.
        /// Swapping two adjacent floats or ints still compiles.
        /// </summary>
        public g_Character_Struct(int n_TypeNum, string s_Name,int n_Level, float f_Speed, float f_BoostSpeed, float f_BoostTime,int n_unLocked,
        int n_Preminum, int n_Percent)
        {
            // Parameter names equal the field names, so the this. prefix is what selects the
            // field.
            this.n_TypeNum = n_TypeNum;
            this.s_Name = s_Name;
            this.n_Level = n_Level;
            this.f_Speed = f_Speed;
            this.f_BoostSpeed = f_BoostSpeed;
            this.f_BoostTime = f_BoostTime;
            this.n_unLocked = n_unLocked;
            this.n_Preminum = n_Preminum;
            this.n_Percent = n_Percent;
        }
    }
}

// constant
public enum eGameProcess { Begin, Aside, CreateMonster, Move, Countdown, Battle, NPCTalk, LoadScene, ScreenOpen, ScreenClose, Door, Over }
/// <summary>
/// length has the value 6, the number of members listed before it.
/// </summary>
public enum JF_OrementType : byte { mars0 = 0, mars1, mars2, futureCity0, futureCity1, futureCity2, length }
public enum JF_Formation : byte { eLeftSlope, eRightSlope, eFrontBackSync, eCenterOne, eCenterFront, eCenterBack }
public enum JF_MapType : byte { star, city }
public enum PlayerBulletCate { bRedPoint, bBlueShoot, bYellowShoot }
public enum m_eBulletType { Player, Enemy }
public enum m_JF_MonsterType { monster0 = 0, monster1, monster2, monster3 }
public enum PlaneMoveMode : byte { eLeftPour, eFoward, eRightPour }
public enum EnemyBulletType : byte { eBulletYellow = 0, eBulletWhite, eBulletGreen, eBulletRed,eBulletBlue, eBulletBossYellow, eBulletBossWhite, eBulletBossBlue}
/// <summary>
/// These values index _audioClip in UISlcLevelCtrl, so the clip array must follow the same order:
/// click at 0, search at 1.
/// </summary>
public enum AudioState : int { eClick = 0, eSouSuo, eSouSuoSecc}

/// <summary>
/// eMax has the value 3, the number of attack modes listed before it.
/// </summary>
public enum BossAttackMode : byte {eStraightHit=0, eDivergenceForm, eContinueStaightHit, eMax}

/// <summary>
/// The callback takes no arguments and returns nothing.
/// </summary>
public delegate void OnEndCallback();

public enum eTipsType { None = 0, Log, Warning, Error }
public enum eTipsDestroy { None = 0, Destory, UDestory}
public enum ePlayerSkin{eRed,eBlue,eYellow}

public enum eWrapMode{ONCE ,LOOP }
public enum eOrientationMode{NODE,TANGENT}
public enum eEndPointsMode{AUTO,AUTOCLOSED,EXPLICIT}
//枚举是否编辑脚本或UI
public enum eScriptsClass{eJF_SelectLevelUICtrl, eJF_ResultUICtrl}

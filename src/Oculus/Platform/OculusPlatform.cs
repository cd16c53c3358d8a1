/*
 * Declares the platform enums for achievements, cloud storage, launches, leaderboards,
 * matchmaking, rooms, networking, voice, users and key-value pairs. Each member carries a
 * Description attribute holding the uppercase form of its value. Most enums pin Unknown to zero.
 * Several list Unknown last instead, so in those enums zero, the default of an unset field, is a
 * real member.
 */
using System;
using LitJson;
using UnityEngine;
using System.ComponentModel;

namespace Oculus.Platform
{
  public enum AchievementType
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("SIMPLE")]Simple,
    [Description("BITFIELD")]Bitfield,
    [Description("COUNT")]Count,
  }

  public enum CloudStorageUpdateStatus
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("OK")]Ok,
    [Description("BETTER_VERSION_STORED")]BetterVersionStored,
    [Description("MANUAL_MERGE_REQUIRED")]ManualMergeRequired,
  }

  /// The specific launch type
  /// See ovrLaunchType for the C API enum declaration.
  public enum LaunchType
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("NORMAL")]Normal,
    [Description("INVITE")]Invite,
    [Description("COORDINATED")]Coordinated,
    [Description("DEEPLINK")]Deeplink
  }

  /// <summary>
  /// Unknown comes after Friends, so None is 0, Friends is 1 and Unknown is 2. A test for zero here
  /// matches None, not Unknown.
  /// </summary>
  public enum LeaderboardFilterType
  {
    [Description("NONE")]
    None = 0,
    [Description("FRIENDS")]Friends,
    [Description("UNKNOWN")]
    Unknown
  }

  /// <summary>
  /// The values are explicit from 0 to 3, so Top is the default value and Unknown is 3.
  /// </summary>
  public enum LeaderboardStartAt
  {
    [Description("TOP")]Top = 0,
    [Description("CENTERED_ON_VIEWER")]CenteredOnViewer = 1,
    [Description("CENTERED_ON_VIEWER_OR_TOP")]CenteredOnViewerOrTop = 2,
    [Description("UNKNOWN")]
    Unknown = 3,
  }

  /// <summary>
  /// No values are given, so Required is 0 and is what an unset field holds, while Unknown is 4.
  /// </summary>
  public enum MatchmakingCriterionImportance
  {
    [Description("REQUIRED")]Required,
    [Description("HIGH")]High,
    [Description("MEDIUM")]Medium,
    [Description("LOW")]Low,
    [Description("UNKNOWN")]
    Unknown,
  }

  public enum MatchmakingStatApproach
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("TRAILING")]Trailing,
    [Description("SWINGY")]Swingy
  }

  public enum MediaContentType
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("PHOTO")]Photo
  }

  public enum PeerConnectionState
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("CONNECTED")]Connected,
    [Description("TIMEOUT")]Timeout,
    [Description("CLOSED")]Closed,
  }

  public enum RoomType
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("MATCHMAKING")]Matchmaking,
    [Description("MODERATED")]Moderated,
    [Description("PRIVATE")]Private,
    [Description("SOLO")]Solo
  }

  public enum SdkAccountType
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("OCULUS")]Oculus,
    [Description("FACEBOOK_GAMEROOM")]FacebookGameroom,
  }

  /// <summary>
  /// Unreliable is 0 and so is the default value; Reliable is 1 and Unknown is 2.
  /// </summary>
  public enum SendPolicy
  {
    [Description("UNRELIABLE")]Unreliable,
    [Description("RELIABLE")]Reliable,
    [Description("UNKNOWN")]
    Unknown,
  }

  public enum TimeWindow
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("ONE_HOUR")]OneHour,
    [Description("ONE_DAY")]OneDay,
    [Description("ONE_WEEK")]OneWeek,
    [Description("THIRTY_DAYS")]ThirtyDays,
    [Description("NINETY_DAYS")]NinetyDays,
  }

  public enum ShareMediaStatus
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("SHARED")]Shared,
    [Description("CANCELED")]Canceled,
  }

  public enum   SystemVoipStatus
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("UNAVAILABLE")]Unavailable,
    [Description("SUPPRESSED")]Suppressed,
    [Description("ACTIVE")]Active,
  }

  public enum UserOrdering
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("NONE")]None,
    [Description("PRESENCE_ALPHABETICAL")]PresenceAlphabetical,
  }

  /// The presence status of the user
  public enum UserPresenceStatus
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("ONLINE")]Online,
    [Description("OFFLINE")]Offline,
  }

  /// <summary>
  /// The Description of Int is "INTEGER", so converting by Description and converting by member
  /// name give different strings for this member. The values run String 0, Int 1, Double 2, Unknown
  /// 3.
  /// </summary>
  public enum KeyValuePairType
  {
    [Description("STRING")]String,
    [Description("INTEGER")]Int,
    [Description("DOUBLE")]Double,
    [Description("UNKNOWN")]
    Unknown
  }
}

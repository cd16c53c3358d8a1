/*
 * Declares the permission kinds and their grant results. Unknown is at zero, and each member has
 * an uppercase Description string.
 */
using LitJson;
using System.ComponentModel;

namespace Oculus.Platform
{
  public enum PermissionType
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("MICROPHONE")]Microphone,
    [Description("WRITE_EXTERNAL_STORAGE")]WriteExternalStorage
  }

  public enum PermissionGrantStatus
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("GRANTED")]Granted,
    [Description("DENIED")]Denied,
    [Description("BLOCKED")]Blocked
  }
}

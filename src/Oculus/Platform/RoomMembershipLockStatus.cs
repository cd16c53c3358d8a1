/*
 * Declares room membership lock states, with Unknown at zero and an uppercase Description on each
 * member.
 */
using LitJson;
using System.ComponentModel;

namespace Oculus.Platform
{
  public enum RoomMembershipLockStatus
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("LOCK")]Lock,
    [Description("UNLOCK")]Unlock,
  }
}

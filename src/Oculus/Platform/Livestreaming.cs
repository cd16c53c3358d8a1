/*
 * Declares the livestreaming audience and microphone status enums. Each member carries an
 * uppercase Description string, and Unknown is fixed at zero.
 */
using LitJson;
using System.ComponentModel;

namespace Oculus.Platform
{
  public enum LivestreamingAudience 
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("PUBLIC")]Public,
    [Description("FRIENDS")]Friends,
    [Description("ONLY_ME")]OnlyMe,
  }

  public enum LivestreamingMicrophoneStatus
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("MICROPHONE_ON")]MicrophoneOn,
    [Description("MICROPHONE_OFF")]MicrophoneOff
  }
}

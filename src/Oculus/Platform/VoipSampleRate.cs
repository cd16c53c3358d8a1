using LitJson;
using System.ComponentModel;

namespace Oculus.Platform
{
  /// <summary>
  /// Specifies which of the possible microphone API sample rates to use.
  /// </summary>
  public enum VoipSampleRate
  {
    /// <summary>
    /// Unknown is 0, so default(VoipSampleRate) is Unknown rather than a usable rate.
    /// </summary>
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("HZ24000")]HZ24000,
    [Description("HZ44100")]HZ44100,
    [Description("HZ48000")]HZ48000,
  }
}

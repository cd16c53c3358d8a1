using LitJson;
using System.ComponentModel;

namespace Oculus.Platform
{
  /// <summary>
  /// Explicit values: Unknown 0, Muted 1, Unmuted 2. An unset field reads as Unknown.
  /// </summary>
  public enum VoipMuteState
  {
    [Description("UNKNOWN")]
    Unknown = 0,
    [Description("MUTED")]
    Muted = 1,
    [Description("UNMUTED")]
    Unmuted = 2,
  }

    /// <summary>
    /// Start and Stop bracket capture; Update returns a float sample buffer each call.
    /// </summary>
    public interface IMicrophone
    {
        void Start();
        void Stop();
        float[] Update();
    }

    /// <summary>
    /// A source for outgoing voice samples. SetSenderID comes first when the microphone is
    /// attached, then each frame Update runs before GetPCM.
    /// </summary>
    public interface IVoipPCMSource
    {
        /// Called when the microphone is enabled and associated with this voice connection.
        /// <param name="senderID">The unique identifier of the local user.</param>
        void SetSenderID(ulong senderID);

        /// Called once in Update before GetPCM in order to manage the state of the source.
        void Update();

        /// Called once per Update to collect and transmit PCM data. The length should be set
        /// to the number of elements filled.
        /// <param name="length">The number of elements filled.</param>
        /// <param name="dest">Destination array where the data is copied.</param>
        int GetPCM(float[] dest, int length);

        /// The number of elements that could be returned by GetPCM if it were called right now.
        int PeekSizeElements();
    }
}

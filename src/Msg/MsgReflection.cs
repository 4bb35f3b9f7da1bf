namespace Msg {
  /// <summary>Holder for reflection information generated from msg.proto</summary>
  public static partial class MsgReflection {
    #region Descriptor

    /// <summary>
    /// One descriptor for msg.proto, shared by every message type it defines.
    /// </summary>
    private static Google.Protobuf.Reflection.FileDescriptor descriptor;
  }
}
#endregion

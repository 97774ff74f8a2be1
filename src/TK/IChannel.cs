namespace TK
{
    /// <summary>
    /// Where a tracker's records go, one record per SendContent call.
    /// </summary>
    public interface IChannel
    {
        void SendContent(string content);
        void Close();
    }
}

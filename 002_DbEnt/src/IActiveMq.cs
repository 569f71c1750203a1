namespace DbEnt
{
    /// <summary>
    /// 消息队列的发送者
    /// </summary>
    public interface IActiveMq
    {
        void Send(FileUploadedModel Msg);
    }
}

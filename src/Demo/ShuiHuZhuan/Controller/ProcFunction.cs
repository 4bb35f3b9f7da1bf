namespace Demo.ShuiHuZhuan.Controller
{   
    /// <summary>
    /// 处理网络接收到的消息
    /// </summary>
    public delegate void ProcFunction(byte[] recv, int length);//网络协议的处理函数
}

namespace galvenia.net.abst
{
    /// <summary>
    /// 网络消息处理接口
    /// </summary>
    public interface INetMsgProcess
    {
        /// <summary>
        /// 连接成功的回调
        /// </summary>
        /// <param name="socketName">连接上的socket名字</param>
        void OnConnectSuccess(string socketName);

		/// <summary>
		/// 连接失败的回调
		/// </summary>
		/// <param name="socket">连接失败的套接字</param>
		/// <param name="cause">失败原因</param>
		void OnConnectFail(GalveniaSocket socket, string cause);

		/// <summary>
		/// 当收到响应包后分派不同的  协议号 协议解析 
		/// </summary>
		/// <param name="bytes">要解析的字节流</param>
		/// <param name="len">字节流长度</param>
		void OnRecvMsg(byte[] bytes, int len);

		/// <summary>
		/// 接收失败的回调
		/// </summary>
		/// <param name="socket">读取数据失败的套接字</param>
		/// <param name="cause">失败原因</param>
		void OnRecvFail(GalveniaSocket socket, string cause);

		/// <summary>
		/// Called when the processor is released, separately from the connect and receive failure
		/// callbacks.
		/// </summary>
		void OnDispose();
    }
}

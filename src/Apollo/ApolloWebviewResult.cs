namespace Apollo
{
    /**
     * Webview表情下载返回结果
     * 
     * @field flag 客户端运行过程中产生的错误码, -开头的都错误上报
     * -151 平台不支持         -150 webview下载地址设置为空		
     * -149 读写本地文件失败 	-148 erweima已安装 直接显示erweima界面
     *  
     *  0 操作成功				-1表情不存在 -2表情过期 -3最大表情限制 	
     * -4 用户取消操作		-5表情剩余数量不足请购买 -6 二维码解析错误
     * 
     * @field msg
     *
     * @since	V2.0
     *
     * 
     * @note    虚拟类,不对外导出
     */
    public class ApolloWebviewResult : ApolloBufferBase
    {
        /// <summary>
        /// Same sign rule as the other results: 0 is success, negatives are errors.
        /// </summary>
        public int flag;
        public string msg;

        /// <summary>
        /// Layout is flag then msg; WriteTo and ReadFrom must change together.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(flag);
            writer.Write(msg);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref flag);
            reader.Read(ref msg);
        }
    }
}

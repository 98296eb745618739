namespace Apollo
{
    /**
     * 反馈提交结果
     * 
     * @field flag 客户端运行过程中产生的错误码, -开头的都错误上报
     * -150	平台不支持
     * -130	qq框架检测到用户打开多次，登录失败
     * -129	输入内容为空
     * -128	操作自己游戏圈	
     * -127	网络不可用
     * -126	openid为空
     * -125	版本号不对
     * -124	appid不可用
     * -120	图片处理出错
     * -119	打开相册出错
     * -118	使用sd卡出错
     * -117	打开相机出错
     * -116	拍照有问题
     * -115	拍照照片保存出错
     * -111	拍照退出
     * -110	退出反馈
     * -109	出现了问题，退出反馈
     * -101	用户点击反馈页面
     * -104	拍照失败
     * -102	从相册获取失败
     *
     * 0	反馈成功	
     * 1	反馈失败	
     * 2	评论内容超过最大字数限制	目前限制100字
     * 3	网络异常	
     * 4	其它
     * 
     * @since	V2.4
     *
     * @note    虚拟类,不对外导出
     */
    public class ApolloFeedBackResult : ApolloBufferBase
    {
        /// <summary>
        /// Negative values are client-side errors, 0 means success and positive values are
        /// server-side outcomes, as listed above.
        /// </summary>
        public int flag;
        public string Desc;

        /// <summary>
        /// Writes flag before Desc; ReadFrom must read them in that same order.
        /// </summary>
        public override void WriteTo(ApolloBufferWriter writer)
        {
            writer.Write(flag);
            writer.Write(Desc);
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
            reader.Read(ref flag);
            reader.Read(ref Desc);
        }
    }
}

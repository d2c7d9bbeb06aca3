namespace Kingdee.BOS.IK3Cloud.ServiceFacade.Contract
{
    /// <summary>
    /// 埋点控制参数
    /// </summary>
    public class ETControlParam
    {
        /// <summary>
        /// 是否开启埋点
        /// </summary>
        public bool IsOpen { get; set; }
    }
}

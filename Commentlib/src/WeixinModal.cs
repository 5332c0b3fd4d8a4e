namespace Commentlib
{
    /// <summary>
    /// Model for Weixin
    /// </summary>
    public class WeixinModal
    {
        /// <summary>
        /// Fields start as null and setters store values unchecked, so an unset or empty value is
        /// returned as is.
        /// </summary>
        string appId;
        string mchId;
        string key;

        /// <summary>
        /// APPID
        /// </summary>
        public string APPID
        {
            get { return appId; }
            set { appId = value; }
        }
        /// <summary>
        /// MCHID
        /// </summary>
        public string MCHID
        {
            get { return mchId; }
            set { mchId = value; }
        }
        /// <summary>
        /// KEY
        /// </summary>
        public string KEY
        {
            get { return key; }
            set { key = value; }
        }
    }
}

using System;
using System.Collections.Generic;

namespace GalvoRa.assets.core
{
    /// <summary>
    /// 表示一个条目
    /// </summary>
    [Serializable]
    public struct Site
    {
        /// <summary>
        /// 站点名称，用于表示其中内容的来源
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string Login { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Mail { get; set; }
        /// <summary>
        /// 自定义字段
        /// </summary>
        public Dictionary<string,string> CustomFields { get; set; }
        /// <summary>
        /// 添加日期
        /// </summary>
        public DateTime DateAdd { get; set; }
    }

}

/*
 * Exception type that only carries a message to its ApplicationException base.
 */
using System;

namespace DalviVo.Utils
{
    /// <summary>
    /// TaldeNex 解密過程發生的例外
    /// </summary>
    public class CryptoHelpException : ApplicationException
    {
        public CryptoHelpException(string msg) : base(msg)
        {
        }
    }
}

/*
 * Delegate type that reports progress as a value between minimum and maximum.
 */
namespace DalviVo.Utils
{
    public delegate void CryptoProgressCallBack(int min, int max, int value);
}

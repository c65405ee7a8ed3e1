/*
 * Declares an empty Network class in DalviVo.Utils with no members.
 */
using System.Net.NetworkInformation;

namespace DalviVo.Utils
{
    public class Network
    {

    }
}

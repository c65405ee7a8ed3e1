/*
 * Declares a public class whose only member is an empty parameterless constructor.
 */
using System.Windows;

namespace TelneVel
{
    public class BaseAPI
    {
        public BaseAPI()
        {

        }
    }
}

/*
 * Declares an internal class that has no members.
 */
namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    class Util
    {
    }
}

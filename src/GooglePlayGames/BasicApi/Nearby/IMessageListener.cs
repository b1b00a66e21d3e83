/*
 * Declares a listener that receives data from a remote endpoint along with a reliability flag, and
 * is told when that endpoint disconnects, by id.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public interface IMessageListener
    {
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}

// Stand-in for Unity IAP's codeless IAPButton: a purchase by product id that answers unpaid (FaildPurchase) unless a test sets paid.
namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public GameObject handler;
        public string onPurchaseComplete;

        public static bool paid;

        static IAPButton()
        {
            Engine.OnReset += () => paid = false;
        }

        public void Purchase()
        {
            Debug.Log("IAP: purchase requested " + productId + (paid ? " (paid)" : " (not paid)"));
            if (paid)
            {
                handler.SendMessage(onPurchaseComplete);
            }
            else
            {
                handler.SendMessage("FaildPurchase", productId);
            }
        }
    }
}

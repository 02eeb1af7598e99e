// Stand-in for the game's Android activity, the Java side that MediatorManager drives: the store billing plug-in.
// It answers the way the Java side does, with UnitySendMessage to the GameObject named "MediatorManager" (at once).
// Every purchase comes back unpaid (FailedPurchase) and nothing is charged. Only a test can make a purchase paid, by
// setting PayNextPurchase: the next Purchase then sends its receipt (SendReceipt), and once the game finishes it
// (DoFinishPurchase) the store reports SucceedPurchase.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidActivity : AndroidJavaObject
    {
        private const string Receiver = "MediatorManager";
        // The store's prices, given to the asked products in order.
        private static readonly string[] prices = { "₩1,100", "₩3,300", "₩5,500", "₩11,000", "₩33,000", "₩55,000" };

        public static readonly AndroidActivity Current = new AndroidActivity();

        // Set by a test to have the next purchase paid; cleared by that purchase.
        public static bool PayNextPurchase;

        // Paid purchases not yet finished by the game: order ID -> product ID.
        private readonly Dictionary<string, string> paidOrders = new Dictionary<string, string>();

        private AndroidActivity() : base("com.unity3d.player.UnityPlayerActivity")
        {
        }

        public override void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "InitalizePlugin":
                    // The device's push registration answers with its token.
                    UnitySendMessage("RegisterDeviceToken", "device-token-" + System.Environment.MachineName);
                    break;
                case "InitializeBilling":
                    InitializeBilling((string)args[0]);
                    break;
                case "Purchase":
                    Purchase((string)args[0], (string)args[1]);
                    break;
                case "DoFinishPurchase":
                    DoFinishPurchase((string)args[0]);
                    break;
            }
        }

        // Answers "id:price|id:price..." for the asked comma-separated product IDs; with none asked there is no answer.
        private void InitializeBilling(string productIds)
        {
            List<string> items = new List<string>();
            foreach (string id in productIds.Split(','))
            {
                if (id.Length > 0)
                {
                    items.Add(string.Format("{0}:{1}", id, prices[items.Count % prices.Length]));
                }
            }
            if (items.Count > 0)
            {
                UnitySendMessage("itemsInfo", string.Join("|", items.ToArray()));
            }
        }

        private void Purchase(string productId, string orderId)
        {
            if (!PayNextPurchase)
            {
                Debug.Log(string.Format("billing: {0} not paid (order {1})", productId, orderId));
                UnitySendMessage("FailedPurchase", string.Format("{0},{1},unpaid", productId, orderId));
                return;
            }
            PayNextPurchase = false;
            paidOrders[orderId] = productId;
            // productID|quantity|orderID|signature|receipt
            string receipt = string.Format("{{\"orderId\":\"{0}\",\"productId\":\"{1}\",\"purchaseState\":0}}", orderId, productId);
            UnitySendMessage("SendReceipt", string.Format("{0}|1|{1}|test-signature|{2}", productId, orderId, receipt));
        }

        // changeType,productID,orderID
        private void DoFinishPurchase(string orderId)
        {
            string productId;
            if (orderId != null && paidOrders.TryGetValue(orderId, out productId))
            {
                paidOrders.Remove(orderId);
                UnitySendMessage("SucceedPurchase", string.Format("1,{0},{1}", productId, orderId));
            }
        }

        private static void UnitySendMessage(string methodName, string message)
        {
            GameObject receiver = GameObject.Find(Receiver);
            if (receiver != null)
            {
                receiver.SendMessage(methodName, message);
            }
        }
    }
}

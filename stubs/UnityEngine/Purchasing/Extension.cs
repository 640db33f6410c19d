// Stand-in for Unity IAP's UnityEngine.Purchasing.Extension namespace (the store cannot be had here): the module interface StandardPurchasingModule implements.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

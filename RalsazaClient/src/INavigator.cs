/*
 * Exposes a settable loading flag and shows a Message.
 */
namespace Ralsaza.Client
{
    public interface INavigator
    {
        bool IsLoading { get; set; }
        void Show(Message message);
    }
}

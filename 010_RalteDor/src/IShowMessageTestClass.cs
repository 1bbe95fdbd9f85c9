/*
 * Declares a readable, writable StoreMessageTestClass property and a parameterless DisplayMessage
 * method.
 */
namespace RalteDor
{
    public interface IShowMessageTestClass
    {
        StoreMessageTestClass StoreMessage { get; set; }
        void DisplayMessage();
    }
}

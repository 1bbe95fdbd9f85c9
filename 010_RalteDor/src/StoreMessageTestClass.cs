/*
 * Holds one mutable string message, null until Message is assigned.
 */
namespace RalteDor
{
    public class StoreMessageTestClass
    {
        private string _message;
        public string Message { get { return _message; } set { _message = value; } }
    }
}

/*
 * Reply holding a single integer value nested under Message.
 */
namespace ixviRo.DTOs
{
    public struct MinimumAmountResponse
    {
        public IntMessage Message;

        public struct IntMessage
        {
            public int value;
        }
    }
}

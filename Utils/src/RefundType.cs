/*
 * Refund choices: none, to the user's credit, or another way.
 */
namespace Utils
{
    public enum RefundType
    {
        none,
        UserCredit,
        Others
    }
}

/*
 * Integer action codes for account and payment initialization, grouped as constants.
 */
namespace Apollo
{
    public class ApolloServiceAction
    {
        public const int AccountInitialize = 101;
        public const int PayInitialize = 201;
    }
}

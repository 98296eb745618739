namespace ValviDor.Rules.Exception
{
    /// <summary>
    /// Thrown where the rules reach a state their own checks should have ruled out.
    /// </summary>
    public class UnreachableException : System.Exception
    {
        public UnreachableException()
        {
        }
    }
}

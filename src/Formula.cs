namespace Expression
{
    public class Formula
    {
        public delegate void EvaluateFailedDelegate(string msg);

        public EvaluateFailedDelegate OnEvaluateFailed;
    }
}

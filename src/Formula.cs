namespace Expression
{
    public class Formula
    {
        public delegate void EvaluateFailedDelegate(string msg);

        public EvaluateFailedDelegate OnEvaluateFailed;

        /// <summary>
        /// The value of an arithmetic expression; a bad one is reported and counts as 0.
        /// </summary>
        public double Evaluate(string text)
        {
            try
            {
                return System.Convert.ToDouble(new System.Data.DataTable().Compute(text, null));
            }
            catch (System.Exception e)
            {
                if (OnEvaluateFailed != null)
                    OnEvaluateFailed(text + ": " + e.Message);
                return 0;
            }
        }
    }
}

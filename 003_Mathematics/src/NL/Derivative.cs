namespace Mathematics.NL
{
    /// <summary>
    /// Делегат для описания производных.
    /// </summary>
    /// <param name="j"></param>
    /// <param name="x"></param>
    /// <returns></returns>
    public delegate double Derivative(int j, double[] x);
}

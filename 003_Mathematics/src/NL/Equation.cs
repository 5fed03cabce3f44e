namespace Mathematics.NL
{
    /// <summary>
    /// Делегат для описания уравнения.
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public delegate double Equation(double[] x);
}

/*
 * Registers the literal recognisers and evaluators from PhysicalLiterals with the parser, guarded
 * so the registration happens only on the first call to Register.
 */
using Analytics.Syntactic;
using Analytics.Variables;

namespace Analytics.Mathphysics
{
    public static class AssemblyManager
    {
        public static void Register()
        {
            if (!registered)
            {
                // Each call pairs a predicate that accepts a literal string with the evaluator
                // that turns that string into a value.
                Parser.RegisterLiteralEvaluator(PhysicalLiterals.IsUnit, PhysicalLiterals.EvaluateUnit);
                Parser.RegisterLiteralEvaluator(PhysicalLiterals.IsScalar, PhysicalLiterals.EvaluateScalar);
                Parser.RegisterLiteralEvaluator(PhysicalLiterals.IsVector, PhysicalLiterals.EvaluateVector);
                Parser.RegisterLiteralEvaluator(PhysicalLiterals.IsTensor, PhysicalLiterals.EvaluateTensor);

                registered = true;
            }
        }
        /// <summary>
        /// Static flag that makes every call to Register after the first do nothing.
        /// </summary>
        private static bool registered = false;
    }
}

using Analytics.Syntactic;
using Analytics.Numerics;

namespace Analytics.Approximation
{
    public class Polynomial : LinearConstructed1DBasis
    {
        protected Mathematics.Indexing powerIndexing;
        
        /// <summary>
        /// Creates the basis function strings: the first is the unit, and each later one is the
        /// variable raised to a power that depends on the indexing mode.
        /// </summary>
        protected override string[] Construct(int order)
        {
            // Order 0 yields null, and the constructor passes that null on to CreateBasis.
            if (order == 0) return null;
            
            string[] funcs = new string[order];
            Expression v = (Expression)variables[0];
            
            for (int i = 0; i < order; ++i)
            {
                if (i == 0)
                {
                    funcs[i] = Symbols.UnitString;
                }
                else
                {
                    // With the default indexing the powers for i = 1, 2, 3 are 1, 2, 3. Base1
                    // negates them to -1, -2, -3.
                    int power = i;
                    if (powerIndexing == Mathematics.Indexing.Base1)
                        power = -power;
                    else if (powerIndexing == Mathematics.Indexing.Even)
                    {
                        // For Even indexing, i = 1, 2, 3, 4 gives powers 1, -1, 2, -2, so each
                        // magnitude appears once positive and once negative.
                        power = ((i + 1) / 2); // had to add 1, since even only case, otherwise power is not increasing corretly
                        if ((i % 2) == 0 ) // even
                        {
                            power = -power;
                        }
                    }
                    
                    Expression p = (Expression)power.ToString();
                    // The power is turned into an expression so that v ^ p builds a symbolic power
                    // string.
                    funcs[i] = (string)(v ^ p);
                }
            }
            
            return funcs;
        }
        
        /// <summary>
        /// The functions are constructed and registered before BuildExpression, because the
        /// expression is built from the registered basis.
        /// </summary>
        public Polynomial(string v, string coefficient, int order, Mathematics.Indexing indexing)
            : base(v, coefficient, 0)
        {
            this.powerIndexing = indexing;
            string[] funcs = Construct(order);
            this.CreateBasis(funcs);
            
            this.BuildExpression();
        }
    }
}

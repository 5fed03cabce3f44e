/*
 * Picks one of three jobs from the first argument and turns the outcome into an exit code. It
 * returns 1 when a job fails or throws, after printing the exception's message, and 2 with the
 * usage line for any other argument list. The units job reprints a value in another unit, the fem
 * job reads and rewrites a result file, and welllog passes the whole array to WellLogs.Run, whose
 * return value becomes the exit code.
 */
using System;
using System.Globalization;
using FEM.Core;
using FEM.IO;
using Physics.Values;

namespace Example
{
    /// <summary>
    /// Uses the libraries as a program would: unit conversion, FEM result files, well-log files.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                // Exact counts mean "units 5 m x" falls through to the usage line.
                if (args.Length == 3 && args[0] == "units")
                    return Units(args[1], args[2]);
                if (args.Length == 3 && args[0] == "fem")
                    return Fem(args[1], args[2]);
                // Length above 1 requires at least one argument after "welllog"; Run starts
                // reading at index 1.
                if (args.Length > 1 && args[0] == "welllog")
                    return WellLogs.Run(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            Console.Error.WriteLine("usage: units <value> <unit> | fem <in> <out> | welllog <in>... [--export <out>] [--save <project>] | welllog --load <project>");
            return 2;
        }

        /// <summary>
        /// Parses the value with its unit and prints it in the other unit.
        /// </summary>
        private static int Units(string value, string unit)
        {
            string error;
            ScalarValue scalar = ScalarValue.Parse(value, CultureInfo.InvariantCulture);
            // A null unit means the string could not be read, and error holds the reason, which is
            // printed before returning 1.
            Physics.Units.Unit target = PhysicalValue.UnitConverter.ConvertString(unit, out error);
            if (target == null)
            {
                Console.Error.WriteLine(error);
                return 1;
            }
            scalar.Unit = target;
            Console.WriteLine(scalar.ToString(CultureInfo.InvariantCulture));
            return 0;
        }

        /// <summary>
        /// Reads a FEM result file, prints its counts and result limits, and writes it again.
        /// </summary>
        private static int Fem(string input, string output)
        {
            BaseResultAssembly results;
            new FEMSimpleReader().ReadResult(input, out results);
            Console.WriteLine("nodes {0}, elements {1}, results {2}", results.Elements.AssemblyNodes.Count,
                results.Elements.TotalElementCount(), results.Count);
            for (int i = 0; i < results.Count; i++)
                Console.WriteLine("  {0} {1}: {2}", results[i].Type, results[i].Name, Limits(results[i]));
            new FEMSimpleWriter().WriteResult(output, results);
            return 0;
        }

        /// <summary>
        /// Tests scalar, then vector results. Anything else is cast to TensorSurfaceResult, so any
        /// other kind throws InvalidCastException, which Main reports with exit code 1.
        /// </summary>
        private static string Limits(ElementResult result)
        {
            ScalarSurfaceResult scalar = result as ScalarSurfaceResult;
            if (scalar != null)
                return scalar.Limits.Minimum + " .. " + scalar.Limits.Maximum;
            VectorSurfaceResult vector = result as VectorSurfaceResult;
            if (vector != null)
                return vector.Limits.Minimum + " .. " + vector.Limits.Maximum;
            TensorSurfaceResult tensor = (TensorSurfaceResult)result;
            return tensor.Limits.Minimum + " .. " + tensor.Limits.Maximum;
        }
    }
}

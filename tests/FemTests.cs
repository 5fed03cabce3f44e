/*
 * A finite-element result is written with FEMSimpleWriter and read back with FEMSimpleReader. The
 * test mesh is a single surface triangle over three nodes, each with the same normal, and carries
 * one vector result U with a vector per node. With SplitIndexed set, the read-back assembly holds
 * four results: U followed by three more, of which the fourth, Uz, is checked and holds the third
 * components 3, 6, 2.
 */
using System.Collections.Generic;
using System.IO;
using FEM.Core;
using FEM.IO;
using Mathematics.LA;
using Xunit;

namespace Tests
{
    public class FemTests
    {
        /// <summary>
        /// The points are collected into a Vectors list in the order given.
        /// </summary>
        static Vectors Points(params Vector3D[] p)
        {
            Vectors v = new Vectors();
            foreach (Vector3D x in p)
                v.Add(x);
            return v;
        }

        [Fact]
        public void VectorResultWritesReadsAndSplits()
        {
            Vectors nodes = Points(new Vector3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0));
            Vectors normals = Points(new Vector3D(0, 0, 1), new Vector3D(0, 0, 1), new Vector3D(0, 0, 1));
            SurfaceTriangles block = new SurfaceTriangles();
            block.Elements.Add(new int[] { 0, 1, 2 });
            ElementAssembly<SurfaceElements> surfaces = new ElementAssembly<SurfaceElements>(nodes, normals);
            surfaces.Add(block);

            VectorSurfaceResult displacement = new VectorSurfaceResult(surfaces);
            // The result refers to the assembly's own block instance.
            Assert.Same(block, displacement.Elements[0]);
            displacement.Name = "U";
            foreach (Vector3D u in new[] { new Vector3D(1, 2, 3), new Vector3D(4, 5, 6), new Vector3D(-1, 0, 2) })
                displacement.Result.Add(u);
            displacement.Update();

            // The result assembly is built over a second element assembly with the same nodes,
            // normals and block.
            BaseElementAssembly assembly = new BaseElementAssembly(nodes, normals);
            assembly.Add(block);
            BaseResultAssembly results = new BaseResultAssembly(assembly);
            results.Name = "plate";
            results.Add(displacement);

            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            new FEMSimpleWriter().WriteResult(path, results);
            BaseResultAssembly read;
            // SplitIndexed is what adds the per-component scalar results after the vector, raising
            // the count from 1 to 4.
            new FEMSimpleReader { SplitIndexed = true }.ReadResult(path, out read);
            File.Delete(path);

            Assert.Equal(3, read.Elements.AssemblyNodes.Count);
            Assert.Equal(1, read.Elements.TotalElementCount());
            Assert.Equal(new int[] { 0, 1, 2 }, read.Elements[0].Elements[0]);
            Assert.Equal(4, read.Count);
            VectorSurfaceResult v = (VectorSurfaceResult)read[0];
            Assert.Equal("U", v.Name);
            // The second node's vector (4, 5, 6) must give 5 for X2, compared to 9 decimal places.
            Assert.Equal(5, v.Result[1].X2, 9);
            ScalarSurfaceResult z = (ScalarSurfaceResult)read[3];
            Assert.Equal("Uz", z.Name);
            Assert.Equal(new List<double> { 3, 6, 2 }, z.Result.Data);
        }
    }
}

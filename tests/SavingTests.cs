/*
 * Round-trips object graphs through TALBERO.Saving's FileSerializer by way of a temporary file and
 * compares what comes back. The serializable types give a tree with one object reached twice,
 * jagged arrays up to four levels deep with a null inner row, and two distinct objects that
 * compare equal. The writer needs PrepareSerialization before Serialize, and the reader needs
 * PrepareDeserialization before Deserialize and Root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TALBERO.Saving;
using Xunit;

namespace Tests
{
    [Serializable]
    public class SavedNode
    {
        public string Name;
        public double[] Values;
        public List<SavedNode> Children = new List<SavedNode>();
        /// <summary>
        /// Shared can point at an object also reached through Children, so the round trip can show
        /// that reference identity survives.
        /// </summary>
        public SavedNode Shared;
    }

    [Serializable]
    public class SavedEqualBox
    {
        public int X;
        /// <summary>
        /// Equality by X makes two separate boxes equal, so the round trip can show that equal but
        /// distinct objects stay distinct.
        /// </summary>
        public override bool Equals(object obj) { return obj is SavedEqualBox b && b.X == X; }
        public override int GetHashCode() { return X; }
    }

    [Serializable]
    public class SavedArrays
    {
        public int[][] Equal;
        public int[][][] Deep;
        public int[][][][] Deeper;
        public SavedEqualBox A;
        public SavedEqualBox B;
    }

    public class SavingTests
    {
        /// <summary>Writes the object to a temporary file and reads it back through FileSerializer.</summary>
        static FileSerializer SaveAndRead(object root)
        {
            // GetRandomFileName gives only a name; joining it to the temp folder makes a new path
            // for each call.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            VersionAttributes v = new VersionAttributes("1");
            FileSerializer writer = new FileSerializer(root, v, path);
            Assert.True(writer.PrepareSerialization());
            Assert.True(writer.Serialize());

            // The reading serializer is built from the path alone, with no root; its Root is read
            // after Deserialize.
            FileSerializer reader = new FileSerializer(v, path);
            Assert.True(reader.PrepareDeserialization());
            Assert.True(reader.Deserialize());
            // The file is removed only after all four steps pass, since a failed assertion throws
            // before this line.
            File.Delete(path);
            return reader;
        }

        [Fact]
        public void FileSerializerRoundTrip()
        {
            SavedNode leaf = new SavedNode { Name = "leaf", Values = new double[] { 0.5 } };
            // The name holds a comma and quotes, to check that such text comes back unchanged.
            SavedNode root = new SavedNode { Name = "root, \"quoted\"", Values = new double[] { 1, 2.5, -3 }, Shared = leaf };
            root.Children.Add(leaf);
            FileSerializer reader = SaveAndRead(root);
            SavedNode read = (SavedNode)reader.Root;
            Assert.Equal(root.Name, read.Name);
            Assert.Equal(root.Values, read.Values);
            Assert.Equal("leaf", read.Children[0].Name);
            // Same, not Equal: the leaf written twice must come back as one object.
            Assert.Same(read.Children[0], read.Shared);
            // A null error list counts as no errors.
            Assert.Empty(reader.GetErrorInformation() ?? new List<BaseObjectDataItem>());
        }

        [Fact]
        public void FileSerializerRoundTripJaggedArraysAndEqualObjects()
        {
            SavedArrays root = new SavedArrays
            {
                Equal = new int[][] { new[] { 1, 2 }, new[] { 3, 4 } },
                Deep = new int[][][] { new[] { new[] { 1, 2 } }, new int[][] { null, new[] { 3, 4 } }, new[] { new[] { 5 } } },
                Deeper = new int[][][][] { new[] { new[] { new[] { 1, 2 }, new[] { 3 } }, new[] { new[] { 4 } } }, new[] { new[] { new[] { 5, 6, 7 } } } },
                A = new SavedEqualBox { X = 5 },
                B = new SavedEqualBox { X = 5 }
            };
            FileSerializer reader = SaveAndRead(root);
            SavedArrays read = (SavedArrays)reader.Root;
            Assert.Equal(root.Equal, read.Equal);
            Assert.Equal(root.Deep, read.Deep);
            Assert.Equal(root.Deeper, read.Deeper);
            // A and B are equal by X but must come back as two objects.
            Assert.NotSame(read.A, read.B);
        }
    }
}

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
        public SavedNode Shared;
    }

    public class SavingTests
    {
        [Fact]
        public void FileSerializerRoundTrip()
        {
            SavedNode leaf = new SavedNode { Name = "leaf", Values = new double[] { 0.5 } };
            SavedNode root = new SavedNode { Name = "root, \"quoted\"", Values = new double[] { 1, 2.5, -3 }, Shared = leaf };
            root.Children.Add(leaf);
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            VersionAttributes v = new VersionAttributes("1");
            FileSerializer writer = new FileSerializer(root, v, path);
            Assert.True(writer.PrepareSerialization());
            Assert.True(writer.Serialize());

            FileSerializer reader = new FileSerializer(v, path);
            Assert.True(reader.PrepareDeserialization());
            Assert.True(reader.Deserialize());
            File.Delete(path);
            SavedNode read = (SavedNode)reader.Root;
            Assert.Equal(root.Name, read.Name);
            Assert.Equal(root.Values, read.Values);
            Assert.Equal("leaf", read.Children[0].Name);
            Assert.Same(read.Children[0], read.Shared);
            Assert.Empty(reader.GetErrorInformation() ?? new List<BaseObjectDataItem>());
        }
    }
}

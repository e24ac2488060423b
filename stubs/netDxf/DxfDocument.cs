// Stand-in for the netDxf library: the drawing and its ASCII DXF writer (header, layer and text style
// tables, the blocks that inserts place, the entities, end of file).
namespace netDxf
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using netDxf.Blocks;
    using netDxf.Entities;
    using netDxf.Header;
    using netDxf.Tables;

    /// <summary>A drawing: its entities, with the blocks and layers they use.</summary>
    public class DxfDocument
    {
        private readonly List<IEntityObject> entities = new List<IEntityObject>();

        public void AddEntity(IEntityObject entity)
        {
            entities.Add(entity);
        }

        public void Save(string file, DxfVersion dxfVersion)
        {
            List<Block> blocks = new List<Block>();
            collectBlocks(entities, blocks);
            List<IEntityObject> all = entities.Concat(blocks.SelectMany(block => block.Entities)).ToList();
            List<string> layers = new[] { Layer.Default.Name }.Concat(all.Select(entity => entity.Layer.Name)).Distinct().ToList();
            List<string> styles = new[] { TextStyle.Default.Name }.Concat(all.OfType<Text>().Select(text => text.Style.Name)).Distinct().ToList();

            using (StreamWriter stream = new StreamWriter(file))
            {
                DxfWriter writer = new DxfWriter(stream);
                writer.Write(0, "SECTION");
                writer.Write(2, "HEADER");
                writer.Write(9, "$ACADVER");
                writer.Write(1, "AC1021");
                writer.Write(0, "ENDSEC");

                writer.Write(0, "SECTION");
                writer.Write(2, "TABLES");
                writeTable(writer, "LAYER", layers, (name) =>
                {
                    writer.Write(70, 0);
                    writer.Write(62, 7);
                    writer.Write(6, "CONTINUOUS");
                });
                writeTable(writer, "STYLE", styles, (name) =>
                {
                    writer.Write(70, 0);
                    writer.Write(40, 0f);
                    writer.Write(41, 1f);
                    writer.Write(3, "txt");
                });
                writer.Write(0, "ENDSEC");

                writer.Write(0, "SECTION");
                writer.Write(2, "BLOCKS");
                foreach (Block block in blocks)
                {
                    writer.Write(0, "BLOCK");
                    writer.Write(8, Layer.Default.Name);
                    writer.Write(2, block.Name);
                    writer.Write(70, 0);
                    writer.Write(10, 0f);
                    writer.Write(20, 0f);
                    writer.Write(30, 0f);
                    writer.Write(3, block.Name);
                    foreach (IEntityObject entity in block.Entities)
                    {
                        entity.Write(writer);
                    }
                    writer.Write(0, "ENDBLK");
                    writer.Write(8, Layer.Default.Name);
                }
                writer.Write(0, "ENDSEC");

                writer.Write(0, "SECTION");
                writer.Write(2, "ENTITIES");
                foreach (IEntityObject entity in entities)
                {
                    entity.Write(writer);
                }
                writer.Write(0, "ENDSEC");
                writer.Write(0, "EOF");
            }
        }

        private static void collectBlocks(IEnumerable<IEntityObject> entities, List<Block> blocks)
        {
            foreach (Insert insert in entities.OfType<Insert>())
            {
                // Each block is defined once, before any block that it places is needed.
                if (!blocks.Contains(insert.Block))
                {
                    collectBlocks(insert.Block.Entities, blocks);
                    blocks.Add(insert.Block);
                }
            }
        }

        private static void writeTable(DxfWriter writer, string table, List<string> names, System.Action<string> writeEntry)
        {
            writer.Write(0, "TABLE");
            writer.Write(2, table);
            writer.Write(70, names.Count);
            foreach (string name in names)
            {
                writer.Write(0, table);
                writer.Write(2, name);
                writeEntry(name);
            }
            writer.Write(0, "ENDTAB");
        }
    }

    /// <summary>Writes DXF group code / value pairs, numbers in the invariant culture.</summary>
    public class DxfWriter
    {
        private readonly TextWriter writer;

        public DxfWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Write(int code, string value)
        {
            writer.WriteLine(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            writer.WriteLine(value);
        }

        public void Write(int code, int value)
        {
            Write(code, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Write(int code, float value)
        {
            // A negated zero is written as 0.0.
            Write(code, (value == 0f ? 0f : value).ToString("0.0##########", CultureInfo.InvariantCulture));
        }
    }
}

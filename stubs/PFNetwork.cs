// Stand-in for the PFNetwork packet-filter library, whose driver does not run here: the filter's block log
// is read from a text file instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PFNetwork
{
    public enum BlockGrade { Low = 1, Middle, High }

    public enum BlockType { Permanent, Temporary }

    public enum BlockState { Blocked, Opened }

    public class BlockLog
    {
        public int Id { get; set; }
        public string Address { get; set; }
        public int Grade { get; set; }
        public BlockState State { get; set; }
        public BlockType Type { get; set; }
    }

    public static class PacketFilter
    {
        // The log, oldest entry first, a line "id address grade state type" each; no file is an empty log.
        public static List<BlockLog> GetBlockLog()
        {
            var path = Environment.GetEnvironmentVariable("PFNETWORK_LOG") ?? "blocklog.txt";
            if (!File.Exists(path))
                return new List<BlockLog>();
            return File.ReadAllLines(path)
                .Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(fields => fields.Length > 0)
                .Select(fields => new BlockLog
                {
                    Id = int.Parse(fields[0]),
                    Address = fields[1],
                    Grade = int.Parse(fields[2]),
                    State = (BlockState)Enum.Parse(typeof(BlockState), fields[3]),
                    Type = (BlockType)Enum.Parse(typeof(BlockType), fields[4])
                })
                .ToList();
        }
    }
}

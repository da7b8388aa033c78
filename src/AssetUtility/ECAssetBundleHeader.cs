/*
 * Parses the text header stored ahead of an asset bundle's bytes and reports where the bundle
 * starts. Read decodes one line at a time up to the first empty line. It collects dependencies,
 * the option and the special type, and ignores lines with any other key.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AssetUtility {
    public sealed class ECAssetBundleHeader {
        public DepInfo[] deps = new DepInfo[0];
        public BundleOption option;
        public BundleSpecialType specialType;

        // Header lines ("dep\t<path>[\t<texture property>]", "option\t<flags>", "special\t<type>") end at the first empty line; the bundle follows.
        public static ECAssetBundleHeader Read(byte[] data, out int bundleOffset) {
            ECAssetBundleHeader header = new ECAssetBundleHeader();
            List<DepInfo> deps = new List<DepInfo>();
            int pos = 0;
            while (pos < data.Length) {
                int end = Array.IndexOf(data, (byte)'\n', pos);
                if (end < 0) {
                    end = data.Length;
                }
                string line = Encoding.UTF8.GetString(data, pos, end - pos).TrimEnd('\r');
                // pos moves past the newline; if no empty line occurs, the whole array counts as
                // header and bundleOffset equals data.Length.
                pos = Math.Min(end + 1, data.Length);
                // Example: in "dep\ta\n\nXYZ" the dep line ends at byte 5, the empty line is byte
                // 6, and the bundle starts at 7.
                if (line.Length == 0) {
                    break;
                }
                // A dep, option or special line without a second field makes fields[1] throw.
                string[] fields = line.Split('\t');
                if (fields[0] == "dep") {
                    DepInfo dep;
                    dep.path = ResourceManager.UnifyPath(fields[1]);
                    dep.name = fields.Length > 2 ? fields[2] : null;
                    deps.Add(dep);
                } else if (fields[0] == "option") {
                    // Enum.Parse throws on an unknown name and, with [Flags], also accepts
                    // comma-separated names or a number; without an option line the value stays 0.
                    header.option = (BundleOption)Enum.Parse(typeof(BundleOption), fields[1]);
                } else if (fields[0] == "special") {
                    header.specialType = (BundleSpecialType)Enum.Parse(typeof(BundleSpecialType), fields[1]);
                }
            }
            header.deps = deps.ToArray();
            bundleOffset = pos;
            return header;
        }

        public struct DepInfo {
            public string path;
            public string name;
        }

        [Flags]
        public enum BundleOption {
            DonotRelease = 1,
        }

        public enum BundleSpecialType {
            Material = 1,
        }
    }
}

/*
 * Keeps a replay as a list of integers: the seed first, then one value for each recorded frame. It
 * writes the list to a fixed relative file, one number per line. It reads a list back from any
 * stream and hands the values out in order. After LoadData the first getData call returns the
 * seed, because the file starts with it.
 */
using System.Collections.Generic;
using System.IO;

namespace atela {
    /// <summary>
    /// リプレイの記録．先頭がシード，続いて1フレームに1つの状態
    /// </summary>
    class ReplayData {
        // "replay.dat"を相対パスで生成して出力します
        public const string path = "replay.dat";
        /// <summary>
        /// Holds the seed at index 0 while recording; LoadData replaces the whole list with the
        /// file contents.
        /// </summary>
        List<int> data = new List<int>();
        /// <summary>
        /// Next index getData will return; reset whenever data is loaded.
        /// </summary>
        int readCount = 0;

        public ReplayData(int seed) {
            data.Add(seed);
        }

        public void RecordData(int value) {
            data.Add(value);
        }

        public void OutputData() {
            // Creates or overwrites the file in the current working directory.
            using (StreamWriter sw = new StreamWriter(path)) {
                foreach (int value in data) {
                    sw.WriteLine(value);
                }
            }
        }

        public void LoadData(Stream stream) {
            data.Clear();
            readCount = 0;
            StreamReader sr = new StreamReader(stream);
            string text;
            while ((text = sr.ReadLine()) != null) {
                // int.Parse throws on a line that is not a whole number, such as a blank line, so
                // the file must keep the one-number-per-line form OutputData writes.
                data.Add(int.Parse(text));
            }
        }

        // 先頭から順に1つずつ返す
        public int getData() {
            // Reading past the last value throws from the List indexer, so callers must not ask
            // for more values than were recorded.
            return data[readCount++];
        }
    }
}

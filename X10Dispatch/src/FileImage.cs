/*
 * Pairs a file name with its last update time, which starts at DateTime.MinValue.
 */
using System;
using System.Windows.Forms;

namespace X10Dispatch
{
    public class FileImage
    {

        public string          Filename = "";
        public DateTime        LastUpdated = DateTime.MinValue;

        public FileImage()
        {
        }
    }
}

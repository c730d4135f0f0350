/*
 * Holds a bucket's name with its maximum and current space as integers.
 */
using System;
using System.Web;

namespace RenroTra.Models
{
    public class BucketProperty
    {
        public string BucketName { get; set; }
        public Int32 MaxSpace { get; set; }

        public Int32 CurrentSpace { get; set; }
    }
}

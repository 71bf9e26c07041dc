/*
 * Declares printing a file given its path, its name and its contents as bytes.
 */
using System;

namespace lormevex.TalnoRen.Service.Interfaces
{
    public interface IPrintService
    {
        void PrintFile(String filePath,string fileName, Byte[] fileByteArray);

    }
}

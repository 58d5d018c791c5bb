/*
 * Measures storage speed by writing a numbered set of files of GLOBALS.iFileSize random bytes, and
 * optionally reading them back, with a progress screen drawn after each file. DoTestReadWrite runs
 * AccessHugeFile once for a write test, or twice (write, then read) for a read test. It then turns
 * the milliseconds into megabytes per second and deletes the files. AccessHugeFile returns 0 on
 * any failure, and DoTestReadWrite treats that as an invalid result.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagement
{
    /// <summary>
    /// A new instance reports an invalid, zero-speed write result until DoTestReadWrite fills it
    /// in.
    /// </summary>
    public class FileIOTestResults
    {
        public bool bValid;
        public bool bRead;
        public float MegabytesPerSec;

        public FileIOTestResults()
        {
            bValid = false;
            bRead = false;
            MegabytesPerSec = 0;
        }
    }

    class FileTesting
    {
        /// <summary>
        /// Returns the summed per-file time in milliseconds, or 0 if a file could not be opened or
        /// accessed, or if its container could not be disposed. Each file name is the full path
        /// plus its index, so "test" becomes test0, test1 and so on.
        /// </summary>
        private static double AccessHugeFile(StorageDevice storageDevice, SpriteBatch spriteBatch, string szFilename, int iCount, Boolean bRead, Boolean bTwoPartTestingProcess)
        {
            Boolean bSuccess = true;
            // Open needs existing files, so a read pass depends on an earlier write pass having
            // created them.
            FileMode TestingMode = bRead ? FileMode.Open : FileMode.Create;
            StorageContainer container;

            byte[] FileBuf = new byte[GLOBALS.iFileSize];
            string[] szFilenames = new string[iCount];

            HELPER.m_Random.NextBytes(FileBuf);

            string szFullPath = HELPER.GetFullPathFromFilename(storageDevice, szFilename, out container);

            for (int i = 0; i < iCount; i++)
            {
                szFilenames[i] = szFullPath + i.ToString();
            }
            double fTotalTimeMS = 0;
            double fTimeMS = 0;

            // The loop also stops once the catch below sets bSuccess to false.
            for (int i = 0; i < iCount && bSuccess; i++)
            {
                FileStream stream = HELPER.TryToOpenFileStream(szFilenames[i], TestingMode);

                if (stream == null)
                {
                    bSuccess = false;
                    break;
                }
                Timer timer = new Timer();
                try
                {

                    // Read timing covers only the Read call, while write timing also includes
                    // Flush and Close.
                    if (bRead)
                    {
                        stream.Read(FileBuf, 0, GLOBALS.iFileSize);
                        fTimeMS = timer.GetElapsed().TotalMilliseconds;
                        stream.Flush();
                        stream.Close();
                        stream.Dispose();
                    }
                    else
                    {
                        stream.Write(FileBuf, 0, GLOBALS.iFileSize);
                        stream.Flush();
                        stream.Close();
                        stream.Dispose();
                        fTimeMS = timer.GetElapsed().TotalMilliseconds;
                    }
                }
                catch (Exception)
                {
                    bSuccess = false;
                    stream.Dispose();
                }

                fTotalTimeMS += fTimeMS;

                // In a two-part run the write pass fills 0 to 50% and the read pass 50 to 100%.
                // With iCount 4, the second read file gives (2/4)/2 + 0.5 = 0.75.
                float fPercentComplete = ((float)(i + 1) / iCount);

                if (bTwoPartTestingProcess)
                {
                    fPercentComplete /= 2;
                    if (bRead)
                    {
                        fPercentComplete += 0.5f;
                    }
                }

                HELPER.RenderTestingScreen(spriteBatch, "Testing", fPercentComplete.ToString("P00", GLOBALS.ciEnglish));
            }

            if (container != null)
            {
                try
                {
                    container.Dispose();
                }
                catch (Exception)
                {
                    bSuccess = false;
                }
            }

            if (bSuccess)
            {
                return fTotalTimeMS;
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Deletes each numbered file that exists and swallows any exception, so cleanup cannot
        /// change the reported result.
        /// </summary>
        private static void DeleteTestFiles(StorageDevice storageDevice, string szFilename, int iCount)
        {
            try
            {
                StorageContainer container;
                string szFullPath = HELPER.GetFullPathFromFilename(storageDevice, szFilename, out container);

                for (int i = 0; i < iCount; i++)
                {
                    string szNumberedPath = szFullPath + i.ToString();
                    if (File.Exists(szNumberedPath))
                    {
                        File.Delete(szNumberedPath);
                    }
                }
                container.Dispose();
            }
            catch (Exception)
            {
                
            }
        }

        public static FileIOTestResults DoTestReadWrite(StorageDevice storageDevice, SpriteBatch spriteBatch, string szFilename, int iCount, Boolean bRead)
        {
            double fTime = 0;


            FileIOTestResults fiotr = new FileIOTestResults();
            if (bRead)
            {
                // A read test writes the files first and reads them only if writing succeeded. The
                // read time replaces the write time, so only reading is measured.
                fTime = AccessHugeFile(storageDevice, spriteBatch, szFilename, iCount, false, true);
                if (fTime > 0)
                    fTime = AccessHugeFile(storageDevice, spriteBatch, szFilename, iCount, true, true);
            }
            else
            {
                fTime = AccessHugeFile(storageDevice, spriteBatch, szFilename, iCount, false, false);
            }
            
            if (fTime == 0)
            {
                fiotr.bValid = false;
            }
            else
            {
                fiotr.bValid = true;
                fiotr.bRead = bRead;
                // Bytes moved times 1000, divided by milliseconds, gives bytes per second, and two
                // divisions by 1024 give MiB/s. For example, 4 files of 1,048,576 bytes in 2000 ms
                // gives 2.0.
                fiotr.MegabytesPerSec = (float)((GLOBALS.iFileSize * iCount*1000.0) / (fTime) / 1024.0 / 1024.0);
                
            }

            // Runs for valid and invalid results alike.
            DeleteTestFiles(storageDevice, szFilename, iCount);

            return fiotr;
        }

    }
}

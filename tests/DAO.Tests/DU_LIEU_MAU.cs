using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DAO.Tests
{
    /// <summary>
    /// Every test starts from the shipped data files: DATA_GOC holds a copy that no DAO writes to.
    /// </summary>
    public abstract class DU_LIEU_MAU
    {
        protected DU_LIEU_MAU()
        {
            foreach (string tep in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "DATA_GOC")))
            {
                File.Copy(tep, Path.Combine(AppContext.BaseDirectory, "DATA", Path.GetFileName(tep)), true);
            }
        }
    }
}

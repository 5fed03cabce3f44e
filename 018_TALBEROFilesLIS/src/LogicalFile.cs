/*
 * Container for one logical file: an optional header record, ordered lists of specification and
 * information records, and parameters. Records add themselves through AddRecord, which calls the
 * record's AddToFile with this file so that each record type picks its own slot. Dispose clears
 * and drops both lists. After that, SpecificationSet and InformationSet return null and Empty
 * throws.
 */
using System;
using TALBERO.Base;
using TALBERO.Reading.Templates;

namespace TALBERO.Files.LIS
{
    internal class LogicalFile : IDisposable
    {
        #region [Private Fields]

        DataFileParameters parameters = new DataFileParameters();
        private LRFileHeader theHeader;
        private ObjectCollection<LRSpecification> theSpecificationSet;
        private ObjectCollection<LRInformation> theInformationSet;
        private bool theDisposed;

        #endregion [Private Fields]

        #region [Constructors]

        internal LogicalFile()
        {
            theSpecificationSet = new ObjectCollection<LRSpecification>(true);
            theInformationSet = new ObjectCollection<LRInformation>(true);
        }

        #endregion [Constructors]

        #region [Public Properties]

        public DataFileParameters Parameters
        {
            get { return parameters; }
        }

        #endregion [Public Properties]

        #region [Internal Properties]

        internal ObjectCollection<LRSpecification> SpecificationSet
        {
            get { return theSpecificationSet; }
        }

        internal ObjectCollection<LRInformation> InformationSet
        {
            get { return theInformationSet; }
        }

        internal LRFileHeader Header
        {
            get { return theHeader; }
            set { theHeader = value; }
        }

        /// <summary>
        /// True only when there is no header and both lists are empty.
        /// </summary>
        internal bool Empty
        {
            get { return Header == null && InformationSet.Count == 0 && SpecificationSet.Count == 0; }
        }

        #endregion [Internal Properties]

        #region [Internal Methods]

        internal void AddInformation(LRInformation information)
        {
            InformationSet.Add(information);
        }

        internal void AddSpecification(LRSpecification specification)
        {
            SpecificationSet.Add(specification);
        }

        /// <summary>
        /// Returns the most recently added specification, or null when none has been added.
        /// </summary>
        internal LRSpecification LastSpecification
        {
            get
            {
                LRSpecification result = null;
                if (SpecificationSet.Count > 0)
                {
                    result = SpecificationSet[SpecificationSet.Count - 1];
                }

                return result;
            }
        }

        /// <summary>
        /// Drops every specification whose DataBlockExist is false. The remaining ones keep their
        /// order.
        /// </summary>
        internal void RemoveLRSpecificationsWithoutData()
        {
            this.theSpecificationSet.RemoveAll(SpecificationDataBlockNotExist);
        }

        internal void AddRecord(LogicalRecord logicalRecord)
        {
            logicalRecord.AddToFile(this);
        }

        #endregion [Internal Methods]

        #region [IDisposable Members]

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed lists are touched only when Dispose is called directly. On the finalizer path
        /// they may already have been collected, so only the flag is set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!theDisposed)
            {
                if (disposing)
                {
                    if (theSpecificationSet != null)
                    {
                        theSpecificationSet.Clear();
                        theSpecificationSet = null;
                    }
                    if (theInformationSet != null)
                    {
                        theInformationSet.Clear();
                        theInformationSet = null;
                    }
                }
            }

            theDisposed = true;
        }

        ~LogicalFile()
        {
            Dispose(false);
        }

        #endregion [IDisposable Members]

        #region [Private Methods]

        private static bool SpecificationDataBlockNotExist(LRSpecification lrSpecification)
        {
            return !lrSpecification.DataBlockExist;
        }

        #endregion [Private Methods]

    }
}

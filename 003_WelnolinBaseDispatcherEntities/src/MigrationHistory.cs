/*
 * Serializable entity for one migration record: a string id marked as the key, plus a product
 * version string.
 */
using System;

namespace Welnolin.Base.Dispatcher.Entities
{
    #region MigrationHistory entity  

    [Serializable]
    public  class MigrationHistory
    {
           
        /// <summary>
        /// The Key attribute makes this id what identifies each record.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public  System.String MigrationId { get; set; }

        public  System.String ProductVersion { get; set; }
    }    

    #endregion
    }

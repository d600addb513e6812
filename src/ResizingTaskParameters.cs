/*
 * Parameters for resizing one image from SourceImagePath to ResultImagePath at a width of
 * ResultWidth_px pixels. ShowInfo reports the source path and the target width.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class ResizingTaskParameters : TaskParameters, IMissingDataTolerable
    {
        #region Information

        public override string ShowInfo()
        {
            return string.Format("Resizing image {0} to the width of {1} pixels.", SourceImagePath, ResultWidth_px);
        }

        #endregion

        #region Parameters

        [DataMember]
        public string SourceImagePath { get; set; }

        [DataMember]
        public string ResultImagePath { get; set; }

        /// <summary>
        /// There is no initializer, so the width is 0 unless it is set.
        /// </summary>
        [DataMember]
        public int ResultWidth_px { get; set; }

        [DataMember]
        public bool CompleteDataRequired { get; set; }

        #endregion
    }
}

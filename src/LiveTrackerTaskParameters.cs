/*
 * Parameters for pre-processing one source image for the Amira Live Tracker. They hold the result
 * path, an info file given by its text and path, a maximum width, and settings for median and
 * Gaussian smoothing.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class LiveTrackerTaskParameters : TaskParameters, IMissingDataTolerable
    {
        #region Information

        public override string ShowInfo()
        {
            return string.Format("Pre-processing image {0} for Amira Live Tracker.", SourceImagePath);
        }

        #endregion

        #region Parameters

        [DataMember]
        public string SourceImagePath { get; set; }

        /// <summary>
        /// The defaults are a maximum result width of 2048, a median radius of 1.0 and a Gaussian
        /// standard deviation of 1.2, matching the stitching task's denoising defaults.
        /// </summary>
        [DataMember]
        public int MaxResultWidth { get; set; } = 2048;

        [DataMember]
        public double MedianRadius { get; set; } = 1.0;

        [DataMember]
        public double GaussStDev { get; set; } = 1.2;

        [DataMember]
        public string ResultImagePath { get; set; }

        [DataMember]
        public string InfoFileText { get; set; }

        [DataMember]
        public string InfoFilePath { get; set; }

        [DataMember]
        public bool CompleteDataRequired { get; set; }

        #endregion
    }
}

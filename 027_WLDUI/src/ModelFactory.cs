namespace WLDUI
{
    using FEM.Core;
    using TALBERO.Data;
    
	/// <summary>
	/// Factory class to create 3D models and their view models.
	/// </summary>
    public static class ModelFactory
    {
       /// <summary>
       /// Creates the element model for the given element.
       /// </summary>
       /// <param name="elements">The element to create visual model for..</param>
       /// <returns>Returns the model created</returns>
       public static ElementVisualModel CreateElementModel(BaseElements elements)
       {
           var surfElements = elements as SurfaceElements;
           if (surfElements != null)
           {
               return new SurfaceElementVisualModel(surfElements);
           }
           // Only SurfaceElements is supported. Any other type throws, and a null argument throws
           // a NullReferenceException at GetType.
           throw new DataTypeException(elements.GetType());
       }

        /// <summary>
       /// Creates the result model for the given element result.
        /// </summary>
        /// <param name="result">The element result to create visual model for..</param>
        /// <returns>Returns the model created</returns>
       public static ResultVisualModel CreateResultModel(ElementResult result)
       {
           // Checks scalar, then vector, then tensor results. The first matching type wins; any
           // other type throws DataTypeException.
           var sres = result as ScalarSurfaceResult;
           if (sres != null)
           {
               return new ScalarSurfaceResultVisualModel(sres);
           }
           var vres = result as VectorSurfaceResult;
           if (vres != null)
           {
               return new VectorSurfaceResultVisualModel(vres);
           }
           var tres = result as TensorSurfaceResult;
           if (tres != null)
           {
               return new TensorSurfaceResultVisualModel(tres);
           }
           throw new DataTypeException(result.GetType());
       }
       /// <summary>
       /// Creates the channel model for the given channel.
       /// </summary>
       /// <param name="ch">The channel.</param>
       /// <param name="b">The borehole model.</param>
       /// <returns>Returns the model created</returns>
       public static ChannelVisualModel3D CreateChannelModel(Channel ch, BoreholeViewModel b)
       {
           // 2D channels with more than 120 samples are drawn radially; those with 120 or fewer
           // are drawn as an evolvent.
           if (ch is Channel2D)
           {
               var ch2D = ch as Channel2D;
               ChannelVisualModel3D vm = null;
               if (ch2D.SampleCount > 120)
               {
                   vm = new Channel2DRadialVisualModel3D(ch2D, b);
               }
               else
               {
                   vm = new Channel2DEvolventVisualModel3D(ch2D, b);
               }
               return vm;
           }
           if (ch is Curve)
           {
               var crv = ch as Curve;
               var vm = new CurveRadialVisualModel3D(crv, b);
               return vm;
           }
           // Null means the channel type is not supported. The caller shows a message instead of
           // throwing.
           return null;
       }
   }
}

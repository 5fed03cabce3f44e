/*
 * Draws a curve as a cylinder whose radius at each depth follows the curve's value.
 * CreateModelMesh lays out ZDiv+1 rings of VarDiv+1 nodes at ReferenceR, starting at node index 4,
 * and joins neighbouring rings with quads. DeformElementNodes keeps a separate assembly over the
 * same elements and moves each of its nodes radially by the scaled value at that ring's depth.
 * Both methods share cached ring sines and cosines from UpdateGeometryData.
 */
using System;
using System.Linq;

using TALBERO.Base;
using TALBERO.Base.Algorithms;
using TALBERO.Data;

using WLDUI;
using TALBERO.WPF;

using Mathematics.LA;

using FEM.Core;


using HelixToolkit.Wpf;

namespace WLDUI
{
	[TALBERO.Base.Name(typeof(WLDUI.WLDUIResource), "CurveVisualModel3D")]
	public class CurveRadialVisualModel3D : CurveVisualModel3D
	{
		#region Fields

		/// <summary>
		/// Cached ring angles; Phi holds VarDiv+1 entries from 0 to 2π, so the last angle lands on
		/// the first and closes the ring.
		/// </summary>
		protected EvolventGeometryData gData = null;

		#endregion

		#region ModelVisual3D implementation

		protected override int GetVarDivCount()
		{
			return 24;
		}

		/// <summary>
		/// One interpolated value is repeated for every angular sample, so each deformed ring stays
		/// circular; DeformElementNodes reads indices 0 to VarDiv-1 of this array.
		/// </summary>
		protected override double[] GetDepthValues(TALBERO.Data.Depth d)
		{
			double var = (source as Curve).GetInterpolateValueAtDepth(d);
			double[] vars = new double[GetVarDivCount()];
			Arrays.Fill<double>(vars, var);
			return vars;
		}

		#endregion
		public CurveRadialVisualModel3D(TALBERO.Data.Curve s, BoreholeViewModel b) : base(s, b) { }

		#region Private operations

		virtual protected void UpdateGeometryData()
		{
			if (this.mData == null)
			{
				return;
			}
			// The cache is reused while its length still matches VarDiv+1; for example, VarDiv 24
			// gives a step of π/12 and 25 angles.
			if (this.gData != null && this.gData.Phi != null && this.gData.Phi.Length == this.mData.VarDiv + 1)
			{
				return;
			}

			int div = this.mData.VarDiv;
			double step = 2 * Math.PI / div;
			double[] phi = new double[div + 1];
			double[] sines = new double[div + 1];
			double[] cosines = new double[div + 1];
			for (int i = 0; i <= this.mData.VarDiv; i++)
			{
				phi[i] = i * step;
				sines[i] = Math.Sin(phi[i]);
				cosines[i] = Math.Cos(phi[i]);
			}
			this.gData = new EvolventGeometryData()
			{
				Phi = phi,
				Sines = sines,
				Cosines = cosines,
			};
		}

		#endregion

		protected override BaseElementAssembly CreateModelMesh()
		{
			if (this.mData == null)
			{
				return null;
			}

			// Four leading nodes and element 0, a quad over nodes 0–3, are reserved ahead of the
			// rings. For example, VarDiv 24 and ZDiv 10 give 25·11+4 = 279 nodes and 24·10+1 = 241
			// elements.
			int nodecount = (mData.VarDiv + 1) * (mData.ZDiv + 1) + 4;
			int elementcount = mData.VarDiv * mData.ZDiv + 1;
			double step = this.mData.DepthStep;

			Vectors nodes = new Vectors() { Count = nodecount };
			Vectors normals = new Vectors() { Count = nodecount };
			SurfaceElements mesh = new SurfaceQuads() { Elements = { Count = elementcount } };
			this.UpdateGeometryData();
			int zdiv = this.mData.ZDiv;
			int vardiv = this.mData.VarDiv;

			mesh.Elements[0] = new int[] { 0, 1, 2, 3 };
			int k = 4;
			int elIndex = 1;
			double refr = this.mData.ReferenceR;

			for (int j = 0; j <= zdiv; j++)
			{
				// Rings go downward from z = 0 in steps of DepthStep.
				double z = -j * step;
				for (int i = 0; i <= vardiv; i++)
				{
					double x = refr * gData.Cosines[i];
					double y = refr * gData.Sines[i];

					Vector3D normal = new Vector3D(x, y, 0);
					normal.Normalize();
					normals[k] = normal;
					nodes[k] = new Vector3D(x, y, z);

					// A quad needs both an earlier ring and an earlier angle: k-vardiv-2 and
					// k-vardiv-1 are the ring above at angles i-1 and i, and k-1 is this ring at
					// angle i-1.
					if (j != 0 && i != 0)
					{
						mesh.Elements[elIndex] = new int[] { k - vardiv - 2, k - vardiv - 1, k, k - 1 };
						elIndex++;
					}

					k++;
				}
			}
			mesh.Name = source.Name;
			mesh.Nodes = nodes;
			mesh.Normals = normals;

			BaseElementAssembly model = new BaseElementAssembly(nodes, normals);
			model.Name = source.Name;
			model.Add(mesh);

			return model;
		}

		protected override void DeformElementNodes()
		{
			if (this.mData == null || this.elements == null)
			{
				return;
			}
			// The deformed assembly is rebuilt only when it is absent or its node or element
			// counts differ; it reuses the original elements and normals but owns its node list.
			if (this.deformed == null || 
				this.deformed.AssemblyNodes.Count != this.elements.AssemblyNodes.Count ||
				this.deformed.Count != this.elements.Count)
			{
				Vectors nodes = new Vectors();
				nodes.Count = this.elements.AssemblyNodes.Count;
				this.deformed = new BaseElementAssembly(nodes, this.elements.AssemblyNormals);
				int elCount = this.elements.Count;
				for (int i = 0; i < elCount; i++)
				{
					this.deformed.Add(this.elements[i]);
				}
			}

			this.UpdateGeometryData();
			int zdiv = this.mData.ZDiv;
			int vardiv = this.mData.VarDiv;
			double refr = this.mData.ReferenceR;
			double refDepth = this.mData.ReferenceDepth;
			double width = this.plotLimits.Length;
			double center = plotLimits.Minimum + 0.5 * plotLimits.Length;

			// The plot range width is mapped to ReliefScale; a zero width gives zero scale, which
			// leaves every node on the reference radius.
			double scale = width != 0.0 ? this.mData.ReliefScale / width : 0.0;
			int k = 4;
			for (int j = 0; j <= zdiv; j++)
			{
				// k starts at 4 and advances by vardiv+1 per ring, so it points at ring j's first
				// undeformed node, whose z is turned into a depth as ReferenceDepth - z.
				double z = this.elements.AssemblyNodes[k].X3;
				Depth depth = new Depth(refDepth - z);
				double[] values = this.GetDepthValues(depth);
				for (int i = 0; i <= vardiv; i++)
				{
					double var = 0.0;
					// The closing angle repeats angle 0, so it reuses values[0] to keep the seam
					// joined.
					if (i != vardiv)
					{
						var = values[i];
					}
					else
					{
						var = values[0];
					}

					// Worked example: refr 1, center 5, scale 0.1 and value 7 give r = 0.2, which
					// puts the node at radius 1.2.
					double r = refr * (var - center) * scale;
					double x = (refr + r) * this.gData.Cosines[i];
					double y = (refr + r) * this.gData.Sines[i];
					this.deformed.AssemblyNodes[k] = new Vector3D(x, y, z);
					k++;
				}
			}
		}
	}
}

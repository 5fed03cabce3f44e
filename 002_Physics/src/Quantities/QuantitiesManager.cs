/*
 * Builds a name-keyed catalogue of physical quantities by discovering every descendant of the
 * fundamental and derived quantity classes, registering them in a ClassAssembly and instantiating
 * each one. It also answers which units fit a quantity: it instantiates every unit type known to
 * the converter's assembly, filters them with PhysicalQuantity.Compatible and, when a measurement
 * system is set, appends a standard unit built for non-base dimensions. Construction must run
 * RecreateData, then discovery, then instantiation, because the later steps return early while the
 * assembly or dictionary is null. A subclass can change the dictionary key through
 * GetQuantityRegisterName.
 */
using System;
using System.Collections.Generic;
using NRTE;

using Physics;
using Physics.Units;

namespace Physics.Quantities
{	
	public class QuantitiesManager
	{
		protected ClassAssembly fQuantityAssembly;
		protected Dictionary<String, PhysicalQuantity> fQuantities;
		protected UnitConverter fConverter;
		protected MeasurementSystem fSystem;
		
		public ClassAssembly QuantityAssembly { get { return fQuantityAssembly; } }
		
		/// <summary>
		/// With no converter passed, RecreateData creates a default UnitConverter.
		/// </summary>
		public QuantitiesManager() : base()
		{		
			RecreateData();
			FindAndRegisterQuantities();
			InstantiateQuantities();
		}
		
		public QuantitiesManager(UnitConverter aConverter) : base()
		{		
			// The converter is assigned before RecreateData so that the default converter is not
			// created.
			fConverter = aConverter;
			RecreateData();
			FindAndRegisterQuantities();
			InstantiateQuantities();
		}
		
		public MeasurementSystem System
		{
			get { return fSystem; }
			set { fSystem = value; }
		}
	
		protected void FindAndRegisterQuantities()
		{	
			if (QuantityAssembly == null) return;
			
			QuantityAssembly.BeginClassHierarchy(typeof(FundamentalQuantity));
			QuantityAssembly.BeginClassHierarchy(typeof(DerivedQuantity));
			
			FindAndRegisterDescendants(typeof(FundamentalQuantity));
			FindAndRegisterDescendants(typeof(DerivedQuantity));
		}
		
		/// <summary>
		/// The returned text becomes the dictionary key and the value GetQuantityNames reports.
		/// </summary>
		protected virtual String GetQuantityRegisterName(PhysicalQuantity q)
		{
			return q.Name;
		}
		
		protected void InstantiateQuantities()
		{
			if (QuantityAssembly == null || fQuantities == null) return;
			
			List<Type> classes = QuantityAssembly.GetDescendants(typeof(PhysicalQuantity));
			for (int i = 0; i < classes.Count; i++)
			{
				PhysicalQuantity q = (PhysicalQuantity) ClassFinder.InstantiateClass(classes[i]);
				String name = GetQuantityRegisterName(q);
				// Dictionary.Add throws on a duplicate key, so two quantities that resolve to the
				// same name stop construction.
				fQuantities.Add(name, q);
			}

		}
		
		protected void FindAndRegisterDescendants(Type BaseClass)
		{
			List<Type> classes;
			ClassFinder.FindAllDescendants(BaseClass, out classes);
			QuantityAssembly.RegisterClasses(classes.ToArray());
		}
		
		protected void RecreateData()
		{
			fQuantityAssembly = new ClassAssembly();
			fQuantities = new Dictionary<String, PhysicalQuantity>();
			if (fConverter == null) fConverter = new UnitConverter();
		}
		
		/// <summary>
		/// A null list gives null. Converter text is preferred and the unit's Symbol is the
		/// fallback when it returns null, and the output keeps the input order.
		/// </summary>
		protected List<String> GetUnitSymbols(List<Unit> units)
		{
			if (units == null) return null;
			
			List<String> result = new List<String>();
			if (fConverter != null)
			{
				for (int i = 0; i < units.Count; i++)
				{
					String wt;
					String value = fConverter.ConvertToString(units[i], out wt);

					if (value == null)
					{
						value = units[i].Symbol;
					}
					
					result.Add(value);
				}
			}
			else
			{
				for (int i = 0; i < units.Count; i++)
				{
					result.Add(units[i].Symbol);
				}
			}
			return result;
		}
		
		/// <summary>
		/// A null quantity keeps every unit, and each unit type is instantiated anew on every call.
		/// For a non-base dimension such as L·T^-1 under SI, a unit built from metre^1 and
		/// second^-1 is appended.
		/// </summary>
		public List<Unit> GetCompatibleUnits(PhysicalQuantity aQuantity)
		{
			List<Unit> result = new List<Unit>();
			if (fConverter != null)
			{
				List<Type> units = fConverter.UnitAssembly.GetDescendants(typeof(Unit));
				for (int i = 0; i < units.Count; i++)
				{
					Unit unit = (Unit) ClassFinder.InstantiateClass(units[i]);
					if (aQuantity == null || PhysicalQuantity.Compatible(aQuantity, unit))
					{
						result.Add(unit);
					}
				}
			}
			
			if (System != null && aQuantity != null)
			{
				if (!Dimension.IsBaseDimension(aQuantity.Dimension))
				{
					Unit unit = System.CreateStandardUnit(aQuantity.Dimension);
					if (unit != null)
					{
						result.Add(unit);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// An unknown name leaves aQuantity null, which makes the call return every unit instead of
		/// none.
		/// </summary>
		public List<Unit> GetCompatibleUnits(String aQuantityName, out PhysicalQuantity aQuantity)
		{
			aQuantity = null;
			if (fQuantities != null)
			{
				PhysicalQuantity q;
				if (fQuantities.TryGetValue(aQuantityName, out q))
				{
					aQuantity = q;
				}
			}
			
			return GetCompatibleUnits(aQuantity);
		}
		
		public List<String> GetCompatibleUnitSymbols(String aQuantityName, out PhysicalQuantity aQuantity, out List<Unit> units)
		{
			units = GetCompatibleUnits(aQuantityName, out aQuantity);
			return GetUnitSymbols(units);
		}
		
		public List<String> GetQuantityNames()
		{
			// The keys are copied, so callers can change the list without touching the catalogue.
			List<String> result = new List<String>(fQuantities.Keys);
			return result;
		}
		
		public List<String> GetQuantitySymbols()
		{
			List<String> result = new List<String>();
			// Dictionary values enumerate in the same order as its keys, so these symbols line up
			// with GetQuantityNames.
			List<PhysicalQuantity> list = new List<PhysicalQuantity>(fQuantities.Values);
			for (int i = 0; i < fQuantities.Count; i++)
			{
				result.Add(list[i].Symbol);
			}
			return result;
		}
		
		public PhysicalQuantity this[String index]
		{
			// An unknown name throws KeyNotFoundException instead of returning null.
			get { return fQuantities[index]; }
		}
	}
	
	public class LocalizedResourceQuantitiesManager : QuantitiesManager
	{
		/// <summary>
		/// Uses the localized "Name" resource of the quantity's type when the converter supplies
		/// both a culture and a resource manager; otherwise it falls back to the plain Name.
		/// </summary>
		protected override String GetQuantityRegisterName(PhysicalQuantity q)
		{			
			LocalizedResourceUnitConverter lc = (fConverter as LocalizedResourceUnitConverter);
			if (lc != null)
			{
				System.Globalization.CultureInfo ci = lc.Culture;
				System.Resources.ResourceManager m = lc.Manager;
				if (ci != null && m != null)
				{
					String r;
					if (TypeRecource.GetTypeValueResource(m, ci, q.GetType(), "Name", out r))
					{
						return r;
					}
				}
			}
			return base.GetQuantityRegisterName(q);
		}
		
		public LocalizedResourceQuantitiesManager() : base()
		{		
		}
		
		/// <summary>
		/// base() has already built everything with a default converter, under which this override
		/// falls back to plain names. The converter is replaced and the data rebuilt so that the
		/// keys come from the localized converter.
		/// </summary>
		public LocalizedResourceQuantitiesManager(UnitConverter aConverter) : base()
		{		
			fConverter = aConverter;
			RecreateData();
			FindAndRegisterQuantities();
			InstantiateQuantities();
		}
	}
}

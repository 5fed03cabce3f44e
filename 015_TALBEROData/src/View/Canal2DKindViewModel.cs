using TALBERO.Base;
using TALBERO.WPF.ViewModels;
using TALBERO.Data;
using TALBERO.WPF.Validators;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.Data.View
{
    /// <summary>
    /// Базовый класс для оберток для канало-подобных данных
    /// </summary>
    public abstract class Canal2DKindViewModel : ViewModel
    {
        private Canal2DKind canalKind;

        /// <summary>
        /// Запрет отписывания событий
        /// </summary>
        protected override void UnsubscribeEvents()
        {
        }

        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        /// <param name="canalKind">Канал</param>
        protected Canal2DKindViewModel(Canal2DKind canalKind)
        {
            this.CanalKind = canalKind;
        }

        /// <summary>
        /// Ссылка на модель
        /// </summary>
        public Canal2DKind CanalKind
        {
            get
            {
                return canalKind;
            }
            set
            {
                if (canalKind != value)
                {
                    canalKind = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Опоздание
        /// </summary>
        public virtual double Delay
        {
            get
            {
                // CanalKind must be set, or both accessors throw.
                return CanalKind.Delay;
            }
            set
            {
                CanalKind.Delay = value;
            }
        }

        /// <summary>
        /// Разрядность
        /// </summary>
        [Validator(typeof(PositiveValueValidator))]
        public virtual double Sample
        {
            get
            {
                return CanalKind.Sample;
            }
            set
            {
                CanalKind.Sample = value;
            }
        }

        /// <summary>
        /// Локализованное имя
        /// </summary>
        /// <returns>Строковый тип</returns>
        public override string ToString()
        {
            // The displayed text is the localized name from the type's Name attribute, not any
            // data.
            return GetType().GetLocalizedName();
        }
    }

    /// <summary>
    /// Обертка для волновых сигналов
    /// </summary>
    [Name(typeof(DataResources), "WaveSignal")]
    public class WaveSignalViewModel : Canal2DKindViewModel
    {
        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        public WaveSignalViewModel()
            : base(new WaveSignal())
        {
        }

        /// <summary>
        /// Опоздание
        /// </summary>
        [Name(typeof(DataResources), "WaveSignalDelay")]
        [DescriptionProperty(typeof(DataResources), "WaveSignalDelayDescription")]
        public override double Delay
        {
            get { return base.Delay; }
            set { base.Delay = value; }
        }

        /// <summary>
        /// Разрядность
        /// </summary>
        [Name(typeof(DataResources), "WaveSignalSample")]
        [DescriptionProperty(typeof(DataResources), "WaveSignalSampleDescription")]
        public override double Sample
        {
            get { return base.Sample; }
            set { base.Sample = value; }
        }
    }

    /// <summary>
    /// Обертка для дефектограммы
    /// </summary>
    [Name(typeof(DataResources), "Defectogram")]
    public class DefectogramViewModel : Canal2DKindViewModel
    {
        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        public DefectogramViewModel()
            : base(new Defectogram())
        {
        }

        /// <summary>
        /// Опоздание
        /// </summary>
        [Name(typeof(DataResources), "DefectogramDelay")]
        [DescriptionProperty(typeof(DataResources), "DefectogramDelayDescription")] 
        public override double Delay
        {
            get { return base.Delay; }
            set { base.Delay = value; }
        }

        /// <summary>
        /// Разрядность
        /// </summary>
        [Name(typeof(DataResources), "DefectogramSample")]
        [DescriptionProperty(typeof(DataResources), "DefectogramSampleDescription")] 
        public override double Sample
        {
            get { return base.Sample; }
            set { base.Sample = value; }
        }
    }

    /// <summary>
    /// Обертка для эвольвент
    /// </summary>
    [Name(typeof(DataResources), "Evolvent")]
    public class EvolventViewModel : Canal2DKindViewModel
    {
        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        public EvolventViewModel()
            : base(new Evolvent())
        {
        }
    }
}

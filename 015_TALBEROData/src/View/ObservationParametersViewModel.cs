using System;
using System.Linq;
using TALBERO.WPF.ViewModels;
using TALBERO.Base;
using TALBERO.WPF.CommandPattern;
using System.Windows;

namespace TALBERO.Data.View {
    /// <summary>
    /// Модель отображения параметров наблюдения
    /// </summary>
    public class ObservationParametersViewModel : ViewModel {
        /// <summary>
        /// Копирует список параметров
        /// </summary>
        private static void CopyParameters(
            ParameterList<Object> from, ParameterList<Object> to) {
            // The target is emptied first, so it ends up holding exactly the copied items.
            to.Clear();
            for(int i = 0, count = from.Count; i < count; i++) {
                // Each parameter is wrapped in a new instance, so edits in the dialog stay
                // separate from the survey until CopyToTarget.
                Parameter<Object> newParameter = new Parameter<Object>(from[i]);
                to.Add(newParameter);
            }
        }

        /// <summary>
        /// Подписка на события не проводится.
        /// </summary>
        protected override void UnsubscribeEvents() {
        }

        /// <summary>
        /// Создает экземпляр класса ObservationParametersViewModel
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// Источник параметров исследования не должен равняться null.
        /// </exception>
        public ObservationParametersViewModel(WellLog target) {
            this.target = target;
            parameters = new ParameterList<Object>();
            // Target must not be null, because its Parameters are read here.
            CopyParameters(target.Parameters, parameters);
        }

        /// <summary>
        /// Возвращает список параметров исследования
        /// </summary>
        public ParameterList<Object> Parameters {
            get {
                return parameters;
            }
        }

        /// <summary>
        /// Копирует параметры модели отображения в параметры наблюдения 
        /// </summary>
        public void CopyToTarget() {
            // This replaces all of the survey's parameters with copies of the edited list.
            CopyParameters(parameters, target.Parameters);
        }

        /// <summary>
        /// Редактируемое наблюдение
        /// </summary>
        private WellLog target;

        /// <summary>
        /// Коллекция параметров наблюдения
        /// </summary>
        private ParameterList<Object> parameters;
    }
}

/*
 * Exposes three observation commands through static properties, each backed by one instance
 * created in a static field initializer with ObservationCommands as the owner type. Each command's
 * OnExecute reads the command parameter as a WellLog and stops without effect if the context is
 * null or the parameter is not a log. The commands then open the parameter editor for the log,
 * remove the log from the global list, or build a curve of source depths in meters and add it to
 * the log.
 */
using System;
using System.Collections.Generic;
using TALBERO.Base;
using TALBERO.WPF.CommandPattern;

namespace TALBERO.Data {
    /// <summary>
    /// Поддерживаемые команды наблюдения
    /// </summary>
    public static class ObservationCommands {
        /// <summary>
        /// Команда управления параметрами наблюдения
        /// </summary>
        public static Command ObservationParameters {
            get {
                return observationParameters;
            }
        }

        /// <summary>
        /// Команда удаления наблюдения
        /// </summary>
        public static Command DeleteObservation {
            get {
                return deleteObservation;
            }
        }

        /// <summary> 
        /// Команда создания канала глубин из источника глубин
        /// </summary>
        public static Command CreateSourceDepthCurve {
            get {
                return createSourceDepthCurve;
            }
        }

        /// <summary>
        /// These fields are set once, when the class is first used, and the properties above return
        /// the same instances on every access.
        /// </summary>
        private static Command observationParameters =
            new ObservationParametersCommand(typeof(ObservationCommands));
        private static Command deleteObservation = 
            new DeleteObservationCommand(typeof(ObservationCommands));
        private static Command createSourceDepthCurve = 
            new CreateSourceDepthCurveCommand(typeof(ObservationCommands));
    }

    /// <summary>
    /// Команда управления параметрами наблюдения
    /// </summary>
    public class ObservationParametersCommand : Command {
        public ObservationParametersCommand(Type ownerType)
            : base("Parameters", ownerType,
            new CommandDescription(Resources.Parameters)) {
        }

        /// <summary>
        /// A null context or a parameter that is not a WellLog ends the command silently.
        /// </summary>
        protected override void OnExecute(CommandContext commandContext) {
            if(commandContext == null) {
                return;
            }

            WellLog wellLog = commandContext.CommandParameter as WellLog;
            if(wellLog == null) {
                return;
            }

            // All editing happens inside the dialog, which receives the log itself.
            bool result =
                View.ObservationParametersDialog.
                    EditObservationParameters(wellLog);
        }
    }

    /// <summary>
    /// Команда удаления наблюдения
    /// </summary>
    public class DeleteObservationCommand : Command {
        public DeleteObservationCommand(Type ownerType)
            : base("DeleteObservation", ownerType,
            new CommandDescription(Resources.ObservationDeletion)) {
        }

        protected override void OnExecute(CommandContext commandContext) {
            if(commandContext == null) {
                return;
            }

            WellLog wellLog = commandContext.CommandParameter as WellLog;
            if(wellLog == null) {
                return;
            }

            // The log is only taken out of the application-wide list; this command does not
            // dispose it itself.
            GlobalData.Instance.WellLogs.Remove(wellLog);
        }
    }

    /// <summary>
    /// Команда создания канала глубин из источника глубин
    /// </summary>
    public class CreateSourceDepthCurveCommand : Command {
        public CreateSourceDepthCurveCommand(Type ownerType)
            : base("CreateSourceDepthCurve", ownerType,
            new CommandDescription(Resources.CreateSourceDepthCurve)) {
        }

        protected override void OnExecute(CommandContext commandContext) {
            if(commandContext == null) {
                return;
            }

            WellLog wellLog = commandContext.CommandParameter as WellLog;
            // A log with no source depth set has nothing to convert, so the command does nothing.
            if(wellLog == null || wellLog.SourceDepthSet == null) {
                return;
            }

            // Values follow the source set's order, one per depth, in meters; source depths of 100
            // m and 100.5 m give values 100 and 100.5.
            CurveValues values = new CurveValues();
            foreach(Depth depth in wellLog.SourceDepthSet) {
                values.Add(depth.Meter);
            }

            // The new curve uses the log's current depth canal as its depth axis, not the source
            // set.
            Curve sourceDepthCurve = new Curve(
                Resources.SourceDepthCurveName, wellLog.DepthCanal, values) {
                    Units = Resources.MeterUnit
                };

            // The log and the new curve are both passed to ObservationValidator, which adds the
            // curve.
            ObservationValidator.AddCanal(wellLog, sourceDepthCurve);
        }
    }
}

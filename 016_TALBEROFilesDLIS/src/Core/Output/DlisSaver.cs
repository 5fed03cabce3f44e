using System;
using System.Collections.Generic;
using System.IO;

namespace TALBERO.Files.DLIS.Core.Output
{
    /// <summary>
    /// Класс для записи файлов в формате DLIS.
    /// </summary>
    public class DlisSaver : IDisposable
    {
        #region Поля и Свойства.

        /// <summary>
        /// Тип сооответсвует высокоуровневому влохению r
        /// Для двоичных файлов в виде физических находят FSINGL
        /// </summary>
        Dlistype type = Dlistype.FSINGL;

        /// <summary>
        /// Для двоичных файлов в виде физических находят FSINGL
        /// </summary>
        public Dlistype Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Описательный логический файл.
        /// </summary>
        IList<LogicalFile> LogicalFiles = new List<LogicalFile>();
        
        /// <summary>
        /// Поток записи.
        /// </summary>
        Stream Writer;

        /// <summary>
        /// Щётчик данных.
        /// </summary>
        int SlotCounter;

        /// <summary>
        /// Данные.
        /// </summary>
        FData CurrentFData;
        #endregion

        #region Конструктор и методы.

        /// <summary>
        ///  Конструктор.
        /// </summary>
        /// <param name="logicalFiles">Цикл функциональной группы записей низкоуровневого слоя – логический файл может содержать описание одного или более фреймов.</param>
        /// <param name="fileName">Имя файла.</param>
        public DlisSaver(IList<LogicalFile> logicalFiles, string fileName)
        {
            LogicalFiles = logicalFiles;

            // The StreamWriter is used only to open the file; all writes go to its underlying
            // stream as raw bytes.
            Writer = new StreamWriter(fileName).BaseStream;
            Writer.Position = 0;
            
            // Сохраняем метку тома для физического файла.
            string temp = "";
            // Order matters: the storage unit label is the concatenation of these fields in this
            // sequence.
            temp += Resources.SulSequenceNumber;
            temp += Resources.SulVersion;
            temp += Resources.SulStorageUnitStructure;
            temp += Resources.SulMaxRecordLength;
            temp += Resources.SulSetIdentifier;

            // Записываем параметры физической записи.
            Writer.Write(ConvertToBytes.String(temp), 0, 80);
            
            // Записываем описательные записи.
            foreach (LogicalFile logicalFile in LogicalFiles)
            {
                // Descriptive records for all logical files are written before any frame data.
                byte[] bytes = ConvertToBytes.VisibleRecords(logicalFile);
                Writer.Write(bytes, 0, bytes.Length);
            }
        }
        
        /// <summary>
        /// Запись, в которой значения канала глубины, состоящей из одного отсчёта, оформленного в виде единицы количества в формате FSINGL
        /// События, связанныес с каждым услыхом глубины Фрейма, записываются в порядке непрерывного увеличениия или уменьшения глубины
        /// </summary>
        /// <param name="depth">Глубина соотствествующая значению канала.</param>
        public void Nextdepth( double depth)
        {
            // A frame is written only when the next depth starts, so the last one waits for
            // Dispose.
            if (CurrentFData != null)
            {
                CurrentFData.Write(Writer); 
            }
            SlotCounter++;
            // Always writes into the first frame of the first logical file; slot numbers start at
            // 1.
            CurrentFData = new FData(LogicalFiles[0].Frames[0], SlotCounter);
            // Depth is always written as FSINGL, whatever Type is set to; the channel values that
            // follow use Type.
            CurrentFData.AppendValue(depth, Dlistype.FSINGL);
        }


        /// <summary>
        /// Добавление значений канала(ов)
        /// </summary>
        /// <param name="value">Значение одного атрибута</param>
        public void AddCanalValue(double value)
        {
            // Must follow a call to Nextdepth, otherwise CurrentFData is null and this throws
            // NullReferenceException.
            CurrentFData.AppendValue(value, Type);
        }

        /// <summary>
        /// Добавление значений канала(ов)
        /// </summary>
        /// <param name="value">Массив значений одного атрибута</param>
        public void AddCanalValue(double[] value)
        {
            CurrentFData.AppendValue(value, Type);
        }
        #endregion
       
        #region Реализация Dispose

        bool disposed = false;

        /// <summary>
        /// Открытый метод, предоставляемый пользователям для
        /// освобождения неуправляемых ресурсов.
        /// </summary>
        /// <remarks>
        /// Не переопределяемый, виртуальный метод.
        /// Вызывает защищенный, виртуальный метод Dispose(bool disposing), у которого
        /// имеется тот же самый профиль, что и у открытого метода.
        /// </remarks>
        public void Dispose()
        {
            // записываем последний кадр
            if (CurrentFData != null)
            {
                // Flushes the pending frame before the stream is closed.
                CurrentFData.Write(Writer); 
                CurrentFData = null;
            }
            Dispose(true);
            // Этот объект будет убираться самим собой, поэтому сообщим сборщику мусора,
            // чтобы он убрал данный объект из очереди по окончанию обработки его метода
            // окончательной обработки. 
            GC.SuppressFinalize(this);
        }
 
        /// <summary>
        /// Защищенный, виртуальный метод.
        /// Предназначен для освобождения как управляемых, так и неуправляемых ресурсов.
        /// </summary>
        /// <remarks>
        /// Данный метод может быть вызван как из открытого, не виртуального метода
        /// Dispose (когда параметр disposing равен true), так и из метода-деструктора
        /// (finalize), когда параметр disposing равен false.
        /// </remarks>
        /// <param name="disposing">
        /// Логический флаг, указывающий, откуда произошел вызов.
        /// Если true, метод был вызван пользователем.
        /// Если false, метод был вызван из процедуры заверщающей обработки(finalizes) сборщика мусора (garbage collector).
        /// </param>
        private void Dispose(bool disposing)
        {

            // Проверим, вызывался ли уже метод Dispose.
            if (!disposed)
            {
                // Если disposing равен true, вызывается метод освобождающий
                // все ресурсы. Все управляемые ресурсы освобождаются. Если disposing
                // равен false, освобождаются только неуправляемые ресурсы.
 
                if (disposing)
                {
                    // T.e. если disposing равен true,
                    // мы освобождаем все управляемые и неуправляемые ресурсы.
                    
                    LogicalFiles = null;
                    Writer.Dispose();
                    Writer.Close();
                }
            }
            // Set outside the check, so a second call does nothing more.
            disposed = true;
        }

        ~DlisSaver()
        {
            // Не переопределяйте данную процедуру без наличия на то веской причины.
            // Переместите весь очищающий код в метод Dispose(bool disposing) выше.
            Dispose(false);
        }
        #endregion
    }
}

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Shared
{
    /// <summary>
    /// Выводит код и значение кастомного поля связанного со справочными значениями
    /// </summary>
    public class CustomFieldDto
    {
        /// <summary>
        /// Код кастомного поля
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Значение кастомного поля
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Код справочной записи, на которую ссылается кастомное поле, может быть null
        /// </summary>
        public string ValueCode { get; set; }
    }
}

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Карточка, из которой можно печатать формы
    /// </summary>
    public interface IPrintableFormsSupported
    {
    }
}

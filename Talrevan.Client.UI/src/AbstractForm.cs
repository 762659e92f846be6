/*
 * Base form that gives every window a default size and exposes message and resource services,
 * looked up from the shared ServiceManager registry on each property read rather than cached.
 */
using Talrevan.Client.Core.Services;

namespace Talrevan.Client.UI
{
    /// <summary>
    /// Базовый класс для формы приложения
    /// </summary>
    public class AbstractForm : System.Windows.Forms.Form
    {
        #region Конструктор

        /// <summary>
        /// Sets a 6x14 base autoscale size and a 292x266 client area.
        /// </summary>
        private void InitializeComponent()
        {
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(292, 266);
            Name = "AbstractForm";
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Провайдер MessageService
        /// </summary>
        public MessageService MessageService
        {
            // The cast passes a null lookup through as null but throws InvalidCastException for an
            // object of another type.
            get { return (MessageService)ServiceManager.Services.GetService(typeof(MessageService)); }
        }

        /// <summary>
        /// Провайдер ResourceService
        /// </summary>
        public ResourceService ResourceService
        {
            get { return (ResourceService)ServiceManager.Services.GetService(typeof(ResourceService)); }
        }

        #endregion
    }
}

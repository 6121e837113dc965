using Svelto.IoC;
using UnityEngine;

namespace Framework.View
{
    /// <summary>
    /// The info popup's view: opens with its data and runs the data's action when it closes.
    /// </summary>
    internal sealed class GenericInfoDialogue : MonoBehaviour
    {
        GenericErrorData _data;

        [Inject] internal InfoDialogueScreen Screen { private get; set; }
        [Inject] internal GuiScreenState ScreenState { private get; set; }

        public bool isOpen { get { return gameObject.activeSelf; } }

        /// <summary>The data it was opened with.</summary>
        public GenericErrorData data { get { return _data; } }

        void OnDependenciesInjected()
        {
            Screen.SetDialogue(this);
        }

        public void Open(GenericErrorData errorData)
        {
            _data = errorData;
            gameObject.SetActive(true);
        }

        /// <summary>Its button was clicked: closes the Info screen, which closes this view.</summary>
        public void OnButtonClicked()
        {
            ScreenState.ShowScreen(GuiScreens.None, GuiInputType.Show);
        }

        public void Close()
        {
            gameObject.SetActive(false);
            if (_data.onButtonClicked != null)
                _data.onButtonClicked();
        }
    }
}

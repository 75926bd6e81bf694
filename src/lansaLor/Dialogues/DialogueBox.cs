/*
 * Fills a dialogue's title and body text and wires its accept button to close the dialogue by
 * destroying its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lansaLor.Dialogues
{
    public class DialogueBox : MonoBehaviour
    {
        public Text titleTxt;
        public Text descTxt;
        public Button acceptBtn;
        public void ShowDialogueBox(string _title, string _description)
        {
            titleTxt.text = _title;
            descTxt.text = _description;
            // Clearing first keeps repeated ShowDialogueBox calls from stacking Accept handlers;
            // only listeners added in code are removed.
            acceptBtn.onClick.RemoveAllListeners();
            acceptBtn.onClick.AddListener(() => { Accept(); });
        }
        void Accept()
        {
            Destroy(gameObject);
        }
    }

}

/*
 * Lets the player match a cable connector type to the selected power connector using eight
 * buttons. A wrong choice shows that button's error marker for two seconds. A matching choice
 * shows the right cable, closes the cabling menu through the main camera's GameController and
 * marks the connector connected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CablesToComponents : MonoBehaviour
{
    public GameObject cables;
    public GameObject[] connectorButtons;
    public GameObject currentConnector;
    public GameController ctrl;

    void Start()
    {
        ctrl = Camera.main.GetComponent<GameController>();
        // Each lambda captures a literal index, so connectorButtons must hold at least eight
        // buttons.
        connectorButtons[0].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(0); } );
        connectorButtons[1].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(1); } );
        connectorButtons[2].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(2); } );
        connectorButtons[3].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(3); } );
        connectorButtons[4].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(4); } );
        connectorButtons[5].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(5); } );
        connectorButtons[6].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(6); } );
        connectorButtons[7].GetComponent<Button>().onClick.AddListener(() => { buttonPressed(7); } );
    }

    void Update()
    {

    }

    private void buttonPressed(int id)
    {
        // The button's first child holds its label, which must equal the connector's type string
        // exactly. currentConnector must be set before any press.
        if (connectorButtons[id].transform.GetChild(0).gameObject.GetComponent<Text>().text != currentConnector.GetComponent<PowerConnector>().type)
        {
            Debug.Log(connectorButtons[id].transform.GetChild(0).gameObject.GetComponent<Text>().text);
            // The second child is the error marker, which turnOffError hides again after two
            // seconds.
            connectorButtons[id].transform.GetChild(1).gameObject.SetActive(true);
            StartCoroutine(turnOffError(id));
        }
        else
        {
            // The Slot two parents above the connector picks the cable: its slotOrderNumber
            // indexes cableNames (order number 1 selects cableNames[1]), and that name is looked
            // up among the direct children of cables.
            cables.transform.Find(currentConnector.GetComponent<PowerConnector>().cableNames[currentConnector.transform.parent.transform.parent.GetComponent<Slot>().slotOrderNumber]).gameObject.SetActive(true);
            ctrl.ToggleCablingMenu();
            currentConnector.GetComponent<PowerConnector>().connected = true;
        }
    }

    IEnumerator turnOffError(int id)
    {
        yield return new WaitForSeconds(2);
        connectorButtons[id].transform.GetChild(1).gameObject.SetActive(false);
    }
}

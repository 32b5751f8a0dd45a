/*
 * Places a stretched connector object between two visual fields and parents each one under this
 * transform so that Clear can destroy them all. Init must be called first because it creates the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldsConnector : MonoBehaviour 
{
    [SerializeField] protected GameObject connectorPrefab;

    protected List<GameObject> connectors;
    protected LayerProvider layerProvider;

    public bool Connected => connectors.Count > 0 ? true : false;

    public void Init(LayerProvider layerProvider) {
        this.layerProvider = layerProvider;
        connectors = new List<GameObject>();
    }

    public void Clear() {
        foreach(GameObject connector in connectors) {
            Destroy(connector.gameObject);
        }
        connectors.Clear();
    }

    public virtual void Connect(VisualField from, VisualField to) {
        GameObject connector = Instantiate(connectorPrefab);

        Vector3 toPos = to.transform.position;
        // The target is moved to the source height so that the connector lies level.
        toPos.y = from.transform.position.y;

        connector.transform.position = (from.transform.position + toPos) / 2;
        connector.transform.rotation = Quaternion.LookRotation((toPos - from.transform.position).normalized);
        // The z scale ends up equal to the level distance between the fields: two fields 3 units
        // apart give a z scale of 3.
        connector.transform.localScale = Vector3.Scale(connector.transform.localScale, new Vector3(1f, 1f, (toPos - from.transform.position).magnitude/ connector.transform.localScale.z));

        connector.transform.SetParent(transform);

        connectors.Add(connector);
    }
}

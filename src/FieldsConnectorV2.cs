/*
 * Replaces the single stretched connector with a row of randomly sized pieces, spaced about offset
 * apart along the line between two fields.
 */
using UnityEngine;

public class FieldsConnectorV2 : FieldsConnector 
{
    [SerializeField] private float offset;

    public override void Connect(VisualField from, VisualField to) {
        // A distance of 5 with offset 2 rounds 2.5 to 2 pieces, placed at 0 and 0.5 of the way
        // from the source.
        int connectorsCount = Mathf.RoundToInt((from.transform.position - to.transform.position).magnitude / offset);

        for(int i = 0; i < connectorsCount-0;i++) {
            GameObject connector = Instantiate(connectorPrefab);

            Vector3 toPos = to.transform.position;
            toPos.y = from.transform.position.y;

            connector.transform.SetParent(transform);
            connector.transform.position = from.transform.position +  ((float)i/ connectorsCount) * (to.transform.position - from.transform.position);
            connector.transform.localScale = Vector3.one + Vector3.one * Random.Range(0f, 1f);

            connectors.Add(connector);
        }
    }

}

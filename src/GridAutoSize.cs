/*
 * Lays out a two-level grid once at start. The grid on this object splits its widget's height into
 * rows, each child that has its own grid splits the width into columns, and every widget under a
 * column is resized to fit its cell.
 */
using UnityEngine;

public class GridAutoSize : MonoBehaviour {

    UIGrid uiGrid_Row;
    UIWidget uiWidget_Row;
    public int rows;
    public int columns;

	// Use this for initialization
	void Start () {
        uiGrid_Row = GetComponent<UIGrid>();
        uiWidget_Row = GetComponent<UIWidget>();

        autoSize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void autoSize() {
        uiGrid_Row.cellWidth = uiWidget_Row.width;
        // With a widget height of 600 and 4 rows, each row cell is 150 tall.
        uiGrid_Row.cellHeight = uiWidget_Row.height / rows;
        uiGrid_Row.enabled = true;
        for (int i = 0; i < this.transform.childCount; i++) {
            UIGrid uiGrid_Column = this.transform.GetChild(i).transform.GetComponent<UIGrid>();
            if (uiGrid_Column != null) {
                uiGrid_Column.cellWidth = uiWidget_Row.width / columns;
                uiGrid_Column.cellHeight = uiGrid_Row.cellHeight;
                uiGrid_Column.enabled = true;

                for (int j = 0; j < uiGrid_Column.transform.childCount; j++) {
                    UIWidget uiWidget_icon = uiGrid_Column.transform.GetChild(j).transform.GetComponent<UIWidget>();
                    // Icons are square, with a side of the cell height divided by 1.3. A 150-tall
                    // cell gives 115 after truncation. Every child of a column must have a
                    // UIWidget.
                    uiWidget_icon.width = (int)(uiGrid_Column.cellHeight / 1.3f);
                    uiWidget_icon.height = (int)(uiGrid_Column.cellHeight / 1.3f);
                }
            }
        }
    }
}

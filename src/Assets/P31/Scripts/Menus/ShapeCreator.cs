using AssemblyCSharp;
using UnityEngine;

public class ShapeCreator : MonoBehaviour
{
    public const int gridSize = 13;
    public const float cellStep = 40f;

    public StatsManager stats;
    //top left cell of the grid (a tk2dSprite with a tk2dButton), cloned for the other cells
    public tk2dSprite cell;
    public tk2dTextMesh pixelsText;

    //13x13 bits, as gridObjectGenerator.OwnShape keeps them
    private byte[] data = new byte[22];
    private tk2dSprite[] cells;

    public void preparDraw()
    {
        if (cells == null)
        {
            cells = new tk2dSprite[gridSize * gridSize];
            for (int i = 0; i < cells.Length; i++)
            {
                tk2dSprite c = i == 0 ? cell : (tk2dSprite)Instantiate(cell);
                c.transform.parent = cell.transform.parent;
                c.transform.localPosition = cell.transform.localPosition + new Vector3((i % gridSize) * cellStep, -(i / gridSize) * cellStep, 0);
                c.name = "cell" + i;
                tk2dButton bt = c.GetComponent<tk2dButton>();
                bt.targetObject = gameObject;
                bt.messageName = "toggle";
                bt.messageParam = i.ToString();
                cells[i] = c;
            }
        }
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = 0;
        }
        for (int i = 0; i < cells.Length; i++)
        {
            paint(i);
        }
        showPixels();
    }

    private bool isSet(int i)
    {
        return (data[i / 8] & (1 << i % 8)) > 0;
    }

    private void paint(int i)
    {
        cells[i].scale = new Vector3(cellStep / 10f - 0.5f, cellStep / 10f - 0.5f, 1);
        cells[i].color = isSet(i) ? ColorManager.coloredColor[1, 0] : ColorManager.whitetransparent;
    }

    private void showPixels()
    {
        int pixels = 0;
        for (int i = 0; i < cells.Length; i++)
        {
            if (isSet(i))
            {
                pixels++;
            }
        }
        pixelsText.text = pixels.ToString();
        pixelsText.Commit();
    }

    public void toggle(string param)
    {
        int i = int.Parse(param);
        data[i / 8] ^= (byte)(1 << i % 8);
        paint(i);
        showPixels();
    }

    //the shape creator buttons (pixel book, own shapes tab): the creator once it is bought, else the coin shop, where it is sold
    public void open()
    {
        if (stats.boughtShapeCreator)
        {
            stats.menuManager.initShapeCreator();
        }
        else
        {
            stats.menuManager.initCoinShopMenu();
        }
    }

    //save button: the drawing becomes an own shape, listed in the shape shop's own tab
    public void save()
    {
        gridObjectGenerator.OwnShape shape = new gridObjectGenerator.OwnShape(data);
        if (!shape.isValid())
        {
            stats.dialog.initDialog(Language.Get("SHAPE_CREATOR_EMPTY"), Language.Get("OK"));
            return;
        }
        gridObjectGenerator.myShapes.Add(shape);
        stats.savePrefs(true);
        stats.menuManager.initShapeShop();
        stats.menuManager.shapeShopMenu.GetComponent<ShopScript>().showOwnShape(shape);
    }
}

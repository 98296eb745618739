using System;
using UnityEngine;

namespace UpdateNotice {

    public class LabelAutoSpacing : MonoBehaviour {
        private UIPanel ScrollingArea;
        private UILabel Label;

        public LabelAutoSpacing () {
        }

        private void Awake() {
            Label=gameObject.GetComponent<UILabel>();
            ScrollingArea=gameObject.GetComponentInParent<UIPanel>();
        }

        private void Start() {
            // Waits 0.1 s before measuring, so the label's printed size and the panel height are
            // settled first.
            Invoke("AdjustSpacing",0.1f);
        }

        public void AdjustSpacing() {
            if(Label!=null) {
                var scrolled=ScrollingArea.height;
                var linesrequired=(int)Math.Ceiling(Label.printedSize.y/(Label.fontSize+Label.spacingY));
                // Splits the panel height evenly across the lines. Example: panel 300, 10 lines
                // gives 30 per line; with font size 24 that sets spacingY to 6. A label with no
                // printed lines keeps its spacing.
                var height=scrolled/linesrequired;
                var spacing=height-Label.fontSize;
                if(linesrequired>0)
                    Label.spacingY=(int)spacing;
                AdjustCollider(Label);
            }
        }

        void AdjustCollider(UILabel label) {
            if(label==null) {
                return;
            }
            var col= label.GetComponent<BoxCollider>();
            if(col!=null) {
                col.size=new Vector3(label.width,label.height,0);
                // Moves the collider down by half the height, so the box runs from the label's top
                // edge downward.
                col.center=new Vector3(0,-label.height/2,0);
            }
        }
    }
}

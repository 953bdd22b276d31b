using UnityEngine;

namespace TaurusXAdSdk.Api
{
    /// <summary>
    /// Only Title is given a value (0); the rest count up implicitly, so SubTitle is 1,
    /// CallToAction 4 and CustomView 13. Inserting a member anywhere but the end shifts every value
    /// after it.
    /// </summary>
    public enum InteractiveView
    {
        
        /**
         * A text view that holds native ad title.
         */
        Title = 0,

        /**
     * A text view that holds native ad sub title.
     */
        SubTitle,

        /**
     * A text view that holds native ad body text.
     */
        Body,

        /**
     * A text view that holds native ad advertiser's name
     */
        Advertiser,

        /**
     * A button that ad can be clicked on.
     */
        CallToAction,

        /**
     * A view layout that holds native ad icon image.
     */
        IconLayout,

        /**
     * A view layout that holds native ad mdeia.
     */
        MediaViewLayout,

        /**
     * A view layout that holds native ad AdChoices.
     */
        AdChoicesLayout,

        /**
     * A view that holds ad rating info.
     */
        RatingBar,

        /**
     * A text view that holds native ad's rating value.
     */
        RatingTextView,

        /**
     * A view that holds ad's price.
     */
        Price,

        /**
     * A view that holds ad's store icon.
     */
        Store,

        /**
     * The view that holds native ad root view.
     */
        RootLayout,

        /**
     * Custom views (ad network like AdMob).
     */
        CustomView,
    }
}

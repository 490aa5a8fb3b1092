/*
 * Builds the whole backup manager page on every render: a section header, then inside an app
 * container a raw log block, a child backup component, five modal dialogs, a filter popup and a
 * three-tab body. The tabs hold the saved-job grid, the job settings form and the backup-history
 * grid. Every value shown or edited is read from members of this partial class, and every button,
 * dropdown and dialog calls back into this class's handlers, after which the page re-renders and
 * this method runs again. Dialogs only show while their boolean is true, and sections appear or
 * vanish by flags such as ShowSchedulePanel, IsExpire, SelectedFrequencies and selectedEntityIDropdown.
 */
using FenviLix.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks.Dataflow;

namespace FenviLix.Page;

public partial class BackupManager : ComponentBase
{
    /// <summary>
    /// Called by Blazor each time the component renders; it only describes the UI and never changes
    /// state itself. The integer passed with each builder call is a sequence number the renderer
    /// uses to match frames between renders, so each must stay fixed and unique for its place in
    /// the tree. Frames emitted inside a loop reuse one number, and the renderer tells them apart
    /// by position. Renumbering or reusing numbers across different places makes the diff rebuild
    /// or mismatch elements.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Page heading with a fixed title and the breadcrumb trail. The type check means
        // Breadcrumbs must be exactly a List of Syncfusion BreadcrumbItem, or the code does not
        // build.
        __builder.OpenComponent<global::FenviLix.Components.UI.SectionHeader>(0);
        __builder.AddComponentParameter(1, "Title", "File Upload");
        __builder.AddComponentParameter(2, "Breadcrumbs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<global::Syncfusion.Blazor.Navigations.BreadcrumbItem>>(Breadcrumbs));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n");
        // Everything below lives in the container's ChildContent. It is a lambda that runs when
        // AppContainer renders that content, so the fields it reads are read at that moment and
        // not when this method starts.
        __builder.OpenComponent<global::FenviLix.Components.UI.AppContainer>(4);
        __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            // Shows logContent as plain text in a pre block, so its line breaks and spacing are
            // kept. AddContent escapes the string, so markup inside the log shows as literal text.
            // A null value renders nothing.
            __builder2.OpenElement(6, "pre");
            __builder2.AddContent(7, logContent);
            __builder2.CloseElement();
            __builder2.AddMarkupContent(8, "\r\n\r\n\r\n    ");
            // Embeds the DynamicBackup child component and stores the rendered instance in
            // dynamicBackup. Blazor fills component references only after a render, so
            // dynamicBackup is still null during initialization and before the first render
            // finishes. Any call through it must wait until then.
            __builder2.OpenComponent<global::FenviLix.Components.DynamicBackup>(9);
            __builder2.AddComponentReferenceCapture(10, (__value) => {
                dynamicBackup = (global::FenviLix.Components.DynamicBackup)__value;
            }
            );
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(11, "\r\n\r\n    ");
            // Delete confirmation, modal so the page behind cannot be used while it is open. It
            // shows exactly while ShowDeleteConfirmation is true. Deleting is therefore a two-step
            // flow: a grid row's Delete button opens this dialog, and only the Yes button here
            // goes on to ConfirmDeleteAsync.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(12);
            __builder2.AddComponentParameter(13, "Width", "420px");
            __builder2.AddComponentParameter(14, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(15, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(16, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShowDeleteConfirmation));
            // Two-way binding for visibility. When the dialog hides itself, for example through
            // the close icon, the new value is written into ShowDeleteConfirmation and the page
            // re-renders. That path only writes false; CancelDelete runs only from the Cancel
            // button, so any state it resets stays as it was after closing with the icon.
            __builder2.AddComponentParameter(17, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ShowDeleteConfirmation = __value, ShowDeleteConfirmation))));
            __builder2.AddAttribute(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogAnimationSettings>(19);
                // Zoom effect for the dialog's open and close animation; it has no bearing on the
                // delete logic.
                __builder3.AddComponentParameter(20, "Effect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Popups.DialogEffect>(Syncfusion.Blazor.Popups.DialogEffect.Zoom));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(21, "\r\n\r\n        ");
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(22);
                __builder3.AddAttribute(23, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(24, "\r\n                Delete Job Confirmation\r\n            ");
                }
                ));
                __builder3.AddAttribute(25, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(26, "<p>Are you sure you want to delete this job?</p>");
                }
                ));
                __builder3.AddAttribute(27, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenElement(28, "div");
                    __builder4.AddAttribute(29, "class", "d-flex justify-content-end gap-2");
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(30);
                    __builder4.AddComponentParameter(31, "CssClass", "e-danger");
                    // The handler awaits ConfirmDeleteAsync. A ComponentBase event callback
                    // re-renders once if the task yields and again when it completes, so the grid
                    // and dialog flags set by the delete show up without an explicit
                    // StateHasChanged.
                    __builder4.AddComponentParameter(32, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => {
                        await ConfirmDeleteAsync();
                    }
                    )));
                    __builder4.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(34, "\r\n                        Yes, Delete\r\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(35, "\r\n                    ");
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(36);
                    __builder4.AddComponentParameter(37, "CssClass", "e-outline");
                    // Cancel passes the CancelDelete method group directly; like the Yes button,
                    // it is tied to this component, so the page re-renders after it returns.
                    __builder4.AddComponentParameter(38, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CancelDelete)));
                    __builder4.AddAttribute(39, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddMarkupContent(40, "\r\n                        Cancel\r\n                    ");
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(41, "\r\n\r\n\r\n    ");
            // Success dialog shown while ShowSuccessDialog is true. Closing it with the icon only
            // writes false into that flag through the binding below; CloseSuccessDialog runs only
            // from the OK button.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(42);
            __builder2.AddComponentParameter(43, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(44, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(45, "Width", "420px");
            __builder2.AddComponentParameter(46, "CssClass", "success-dialog");
            __builder2.AddComponentParameter(47, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShowSuccessDialog));
            __builder2.AddComponentParameter(48, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ShowSuccessDialog = __value, ShowSuccessDialog))));
            __builder2.AddAttribute(49, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(50);
                __builder3.AddAttribute(51, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddContent(52, "Success");
                }
                ));
                __builder3.AddAttribute(53, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenElement(54, "p");
                    // The message is whatever SuccessMessage holds at render time. It is escaped
                    // as text, and a null message leaves the paragraph empty.
                    __builder4.AddContent(55, SuccessMessage);
                    __builder4.CloseElement();
                }
                ));
                __builder3.AddAttribute(56, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(57);
                    __builder4.AddComponentParameter(58, "CssClass", "e-primary");
                    // OK calls CloseSuccessDialog. The page re-renders afterwards, so the dialog
                    // hides as soon as that method clears the flag.
                    __builder4.AddComponentParameter(59, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseSuccessDialog)));
                    __builder4.AddAttribute(60, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddContent(61, "OK");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(62, "\r\n\r\n\r\n    ");
            // Validation dialog, wider than the others at 520px so longer error lists fit. It is
            // visible while ShowValidationDialog is true and closes through the same two paths:
            // the icon writes false, and OK calls CloseValidationDialog.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(63);
            __builder2.AddComponentParameter(64, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(65, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(66, "Width", "520px");
            __builder2.AddComponentParameter(67, "CssClass", "validation-dialog");
            __builder2.AddComponentParameter(68, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShowValidationDialog));
            __builder2.AddComponentParameter(69, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ShowValidationDialog = __value, ShowValidationDialog))));
            __builder2.AddAttribute(70, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(71);
                __builder3.AddAttribute(72, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddContent(73, "Fix the following");
                }
                ));
                __builder3.AddAttribute(74, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenElement(75, "ul");
                    __builder4.AddAttribute(76, "class", "mb-0");
                    // One list item per entry of ValidationErrors, in the collection's order. An
                    // empty collection gives an empty list, and duplicates show twice. The
                    // collection must be non-null whenever this content renders, since foreach
                    // over null throws a NullReferenceException and stops the render.
                    foreach (var err in ValidationErrors)
                    {
                        __builder4.OpenElement(77, "li");
                        __builder4.AddContent(78, err);
                        __builder4.CloseElement();
                    }

                    __builder4.CloseElement();
                }
                ));
                __builder3.AddAttribute(79, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(80);
                    __builder4.AddComponentParameter(81, "CssClass", "e-primary");
                    // OK calls CloseValidationDialog; the error list itself is left to that method
                    // and the code that fills it.
                    __builder4.AddComponentParameter(82, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseValidationDialog)));
                    __builder4.AddAttribute(83, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddContent(84, "OK");
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(85, "\r\n\r\n    ");
            // Log viewer for a single backup run. Its header is a plain string parameter rather
            // than a template, and at 700px it is the widest dialog except the filter popup.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(86);
            __builder2.AddComponentParameter(87, "Width", "700px");
            __builder2.AddComponentParameter(88, "Header", "Log Viewer");
            __builder2.AddComponentParameter(89, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(90, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(91, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isDialogVisible));
            // Unlike the other dialogs, visibility changes go to OnDialogVisibleChanged instead of
            // an inline setter. Nothing here writes isDialogVisible, so when the user closes the
            // dialog the flag changes only if that handler sets it.
            __builder2.AddComponentParameter(92, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, OnDialogVisibleChanged)));
            __builder2.AddAttribute(93, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(94);
                __builder3.AddAttribute(95, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    // Picks the view by parsedLog. When it is non-null the log shows as a key and
                    // value table; otherwise the raw selectedLogContent text is shown. Whatever
                    // loads a log decides which view appears by setting or clearing parsedLog.
                    if (parsedLog != null)
                    {
                        __builder4.OpenElement(96, "table");
                        __builder4.AddAttribute(97, "class", "table table-striped");
                        __builder4.OpenElement(98, "tbody");
                        // Each entry becomes one row, with the key in a left-aligned header cell a
                        // third wide and the value beside it. Rows follow the enumeration order of
                        // parsedLog, and both parts are escaped text, so values with markup
                        // display literally.
                        foreach (var kv in parsedLog)
                        {
                            __builder4.OpenElement(99, "tr");
                            __builder4.OpenElement(100, "th");
                            __builder4.AddAttribute(101, "style", "text-align:left; width: 30%;");
                            __builder4.AddContent(102, kv.Key);
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(103, "\r\n                                    ");
                            __builder4.OpenElement(104, "td");
                            __builder4.AddContent(105, kv.Value);
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                        }

                        __builder4.CloseElement();
                        __builder4.CloseElement();
                    }
                    else
                    {
                        // Fallback when no parsed form exists: the raw log text goes into a pre
                        // block with its line breaks kept. A null selectedLogContent renders an
                        // empty block.
                        __builder4.OpenElement(106, "pre");
                        __builder4.AddContent(107, selectedLogContent);
                        __builder4.CloseElement();
                    }
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(108, "\r\n\r\n    ");
            // License notice shown while isLicenseDialogVisible is true. Its body text is fixed;
            // whatever sets the flag decides when scheduling is refused.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(109);
            __builder2.AddComponentParameter(110, "Width", "400px");
            __builder2.AddComponentParameter(111, "Header", "License Required");
            __builder2.AddComponentParameter(112, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(113, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(114, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(isLicenseDialogVisible));
            __builder2.AddComponentParameter(115, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => isLicenseDialogVisible = __value, isLicenseDialogVisible))));
            __builder2.AddAttribute(116, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(117);
                __builder3.AddAttribute(118, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(119, "<p>To schedule backups, you must have an active license.</p>");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(120, "\r\n        ");
                // This dialog declares its OK button through DialogButtons instead of a
                // FooterTemplate, so Syncfusion lays the button out in its own footer.
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogButtons>(121);
                __builder3.AddAttribute(122, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Popups.DialogButton>(123);
                    __builder4.AddComponentParameter(124, "Content", "OK");
                    __builder4.AddComponentParameter(125, "IsPrimary", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    // OK calls CloseLicenseDialog. Closing with the icon bypasses that method and
                    // only writes false into isLicenseDialogVisible through the binding.
                    __builder4.AddComponentParameter(126, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseLicenseDialog)));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(127, "\r\n\r\n\r\n    ");
            // Filter popup for choosing one selected table and building conditions on it. It is
            // visible while ShowFilterPopup is true, and the icon writes false into that flag. The
            // header text is a fixed string.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(128);
            __builder2.AddComponentParameter(129, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(130, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder2.AddComponentParameter(131, "Width", "900px");
            __builder2.AddComponentParameter(132, "Header", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Filters & Conditions — Table:"));
            __builder2.AddComponentParameter(133, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShowFilterPopup));
            __builder2.AddComponentParameter(134, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ShowFilterPopup = __value, ShowFilterPopup))));
            __builder2.AddAttribute(135, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(136);
                __builder3.AddAttribute(137, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenElement(138, "div");
                    __builder4.AddAttribute(139, "class", "col");
                    // Single-choice dropdown whose value is a string and whose items are
                    // EntityItem objects taken from Filtered.
                    __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<string, global::FenviLix.Models.EntityItem>>(140);
                    __builder4.AddComponentParameter(141, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<FenviLix.Models.EntityItem>>(Filtered));
                    __builder4.AddComponentParameter(142, "Placeholder", "Tbales sleeceted");
                    // Enabled only when Filtered holds at least one item. If Filtered is null, the
                    // lifted comparison gives false, so a null list and an empty list both leave
                    // the dropdown disabled.
                    __builder4.AddComponentParameter(143, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Filtered?.Count > 0));
                    // Two-way binds the chosen value to selectedEntityIDropdown; the expression
                    // lets the component know which member it is bound to.
                    __builder4.AddComponentParameter(144, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(selectedEntityIDropdown));
                    __builder4.AddComponentParameter(145, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedEntityIDropdown = __value, selectedEntityIDropdown))));
                    __builder4.AddComponentParameter(146, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => selectedEntityIDropdown));
                    __builder4.AddAttribute(147, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(148);
                        // Shows each item's EntityName but stores its EntityNameForAPI. For
                        // example, picking the item shown as one name writes that item's API name,
                        // not its display name, into selectedEntityIDropdown.
                        __builder5.AddComponentParameter(149, "Text", "EntityName");
                        __builder5.AddComponentParameter(150, "Value", "EntityNameForAPI");
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(151, "\r\n                        ");
                        __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<string, global::FenviLix.Models.EntityItem>>(152);
                        // Besides the binding, every value change also raises OnTableChanged with
                        // Syncfusion's change arguments, which carry both the new value and the
                        // chosen EntityItem.
                        __builder5.AddComponentParameter(153, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, FenviLix.Models.EntityItem>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, FenviLix.Models.EntityItem>>(this, OnTableChanged)));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    // The query builder and its buttons render only when a table is chosen in the
                    // dropdown (selectedEntityIDropdown). Null, empty or blank text hides the whole
                    // block.
                    if (!string.IsNullOrWhiteSpace(selectedEntityIDropdown))
                    {
                        // Query builder over rows typed as string-to-object dictionaries. Its
                        // columns come from Columns and it is reachable in code through
                        // QueryBuilderRef.
                        __builder4.OpenComponent<global::Syncfusion.Blazor.QueryBuilder.SfQueryBuilder<global::System.Collections.Generic.Dictionary<string, object>>>(154);
                        __builder4.AddAttribute(155, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::Syncfusion.Blazor.QueryBuilder.QueryBuilderColumns>(156);
                            __builder5.AddAttribute(157, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // A null Columns yields a builder with no columns instead of
                                // throwing, since the loop is skipped.
                                if (Columns != null)
                                {
                                    foreach (var c in Columns)
                                    {
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.QueryBuilder.QueryBuilderColumn>(158);
                                        // Each column's Field, Label and Type come straight from
                                        // its Columns entry. Type must be a Syncfusion query
                                        // builder ColumnType value.
                                        __builder6.AddComponentParameter(159, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(c.Field));
                                        __builder6.AddComponentParameter(160, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(c.Label));
                                        __builder6.AddComponentParameter(161, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.QueryBuilder.ColumnType>(c.Type));
                                        // Values is turned into a new array for each render. A
                                        // null Values stays null, so that column gets no preset
                                        // value list.
                                        __builder6.AddComponentParameter(162, "Values", c.Values?.ToArray());
                                        __builder6.CloseComponent();
                                    }
                                }
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(163, "\r\n                        ");
                            __builder5.OpenComponent<global::Syncfusion.Blazor.QueryBuilder.QueryBuilderEvents<global::System.Collections.Generic.Dictionary<string, object>>>(164);
                            // OnQueryBuilderCreated runs when the Syncfusion component reports it
                            // has been created, which is the point where the builder can be worked
                            // with through QueryBuilderRef.
                            __builder5.AddComponentParameter(165, "Created", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, OnQueryBuilderCreated)));
                            __builder5.CloseComponent();
                        }
                        ));
                        // Stores the builder instance so handlers such as SaveAndApplyFilters and
                        // ClearFilters can read or reset its rules. It is set when the builder
                        // renders, so while no table is chosen there is no builder for it
                        // to point to.
                        __builder4.AddComponentReferenceCapture(166, (__value) => {
                            QueryBuilderRef = (Syncfusion.Blazor.QueryBuilder.SfQueryBuilder<System.Collections.Generic.Dictionary<string, object>>)__value;
                        }
                        );
                        __builder4.CloseComponent();
                        __builder4.OpenElement(167, "div");
                        __builder4.AddAttribute(168, "class", "mt-3 d-flex gap-2");
                        __builder4.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(169);
                        __builder4.AddComponentParameter(170, "style", "background-color:#0070C0;color:#fff");
                        // Apply Filters calls SaveAndApplyFilters; the page re-renders afterwards.
                        __builder4.AddComponentParameter(171, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SaveAndApplyFilters)));
                        __builder4.AddAttribute(172, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(173, "Apply Filters");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(174, "\r\n                        ");
                        __builder4.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(175);
                        __builder4.AddComponentParameter(176, "style", "background-color:#fff;color:#D23D4F;border-color:#D23D4F");
                        // Clear Filters calls ClearFilters. Both buttons exist only while the
                        // query builder is shown.
                        __builder4.AddComponentParameter(177, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClearFilters)));
                        __builder4.AddAttribute(178, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddMarkupContent(179, "<img src=\"Icon/Delete.png\">\r\n                            Clear Filters\r\n                        ");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                    }
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(180, "\r\n\r\n\r\n\r\n    ");
            // Three-tab body with no close buttons. HeightAdjustMode None leaves tab heights to
            // their content and CSS instead of Syncfusion sizing them.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Navigations.SfTab>(181);
            __builder2.AddComponentParameter(182, "ShowCloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddComponentParameter(183, "HeightAdjustMode", "None");
            // Two-way bound to activeTabIndex, which counts from zero in declaration order: 0 is
            // the saved job list, 1 the backup settings form and 2 the logs. Code that sets
            // activeTabIndex, for example to 1, switches the visible tab on the next render.
            __builder2.AddComponentParameter(184, "SelectedItem", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(activeTabIndex));
            __builder2.AddComponentParameter(185, "SelectedItemChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => activeTabIndex = __value, activeTabIndex))));
            __builder2.AddAttribute(186, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Navigations.TabEvents>(187);
                // OnTabChanged runs after a tab is selected, in addition to the binding updating
                // activeTabIndex.
                __builder3.AddComponentParameter(188, "Selected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.Navigations.SelectEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Navigations.SelectEventArgs>(this, OnTabChanged)));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(189, "\r\n        ");
                __builder3.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItems>(190);
                __builder3.AddAttribute(191, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItem>(192);
                    __builder4.AddAttribute(193, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddContent(194, " Save Backup Job List");
                    }
                    ));
                    __builder4.AddAttribute(195, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.OpenElement(196, "div");
                        __builder5.AddAttribute(197, "class", "d-flex justify-content-between align-items-center mb-2 new-job-btn");
                        __builder5.OpenElement(198, "button");
                        // Create New Backup Job calls CreateNewJob. The Discard Job button on the
                        // settings tab calls the same method, so starting a new job and discarding
                        // the current one go through one path.
                        __builder5.AddAttribute(199, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CreateNewJob));
                        __builder5.AddAttribute(200, "style", "background-color:#0070C0;\r\n                               color:#fff;\r\n                               border:none;\r\n                               width:250px;\r\n                               border-radius:5px;\r\n                               height:33px;\r\n                               display:flex;\r\n                               align-items:center;\r\n                               justify-content:center;\r\n                               gap:8px;");
                        __builder5.AddMarkupContent(201, "<img src=\"Icon/AddNewJob.png\" class=\"login-icon\" alt=\"Add Job Icon\" style=\"width:16px;height:16px;\">\r\n                            Create New Backup Job\r\n                        ");
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(202, "\r\n\r\n                    ");
                        __builder5.OpenElement(203, "div");
                        __builder5.AddAttribute(204, "class", "responsive-grid-wrapper");
                        // Saved-job grid bound to BackupGridview with BackupSettings rows. It gets
                        // two grid options set to true plus the sort, filter and column settings
                        // below, and the rendered grid is stored in JobsGrid.
                        global::__Blazor.FenviLix.Page.BackupManager.TypeInference.CreateSfGrid_0<global::FenviLix.Models.BackupSettings>(__builder5, 205, 206, BackupGridview, 207, true, 208, true, 209, new RenderFragment((__builder6) => {
                                __builder6.OpenComponent<GridSortSettings>(210);
                                __builder6.AddAttribute(211, "ChildContent", (RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<GridSortColumns>(212);
                                    __builder7.AddAttribute(213, "ChildContent", (RenderFragment)((__builder8) => {
                                        __builder8.OpenComponent<GridSortColumn>(214);
                                        __builder8.AddComponentParameter(215, "Field", "JobId");
                                        __builder8.AddComponentParameter(216, "Direction", global::Syncfusion.Blazor.Grids.SortDirection.Ascending);
                                        __builder8.CloseComponent();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(218, "\r\n                            ");
                                // Checkbox filtering: a column's filter menu lists that column's
                                // values as checkboxes instead of an operator and value form.
                                __builder6.OpenComponent<GridFilterSettings>(219);
                                __builder6.AddComponentParameter(220, "Type", global::Syncfusion.Blazor.Grids.FilterType.CheckBox);
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(221, "\r\n                            ");
                                __builder6.OpenComponent<GridColumns>(222);
                                __builder6.AddAttribute(223, "ChildContent", (RenderFragment)((__builder7) => {
                                    // JobId is hidden but marked as the primary key, so the grid
                                    // keys its rows by JobId. Two jobs with the same JobId would
                                    // be treated as one row.
                                    __builder7.OpenComponent<GridColumn>(224);
                                    __builder7.AddComponentParameter(225, "Field", "JobId");
                                    __builder7.AddComponentParameter(226, "HeaderText", "Job ID");
                                    __builder7.AddComponentParameter(227, "Width", "200");
                                    __builder7.AddComponentParameter(228, "TextAlign", global::Syncfusion.Blazor.Grids.TextAlign.Justify);
                                    __builder7.AddComponentParameter(229, "Visible", false);
                                    __builder7.AddComponentParameter(230, "IsPrimaryKey", true);
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(231, "\r\n\r\n\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(232);
                                    __builder7.AddComponentParameter(233, "Field", "Name");
                                    __builder7.AddComponentParameter(234, "HeaderText", "Name");
                                    __builder7.AddComponentParameter(235, "Width", "120");
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(236, "\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(237);
                                    // The g format shows the short date followed by the short time
                                    // in the current culture. The update column uses the same
                                    // format so the two line up.
                                    __builder7.AddComponentParameter(238, "Field", "CreateDate");
                                    __builder7.AddComponentParameter(239, "HeaderText", "Create Date");
                                    __builder7.AddComponentParameter(240, "Format", "g");
                                    __builder7.AddComponentParameter(241, "Width", "180");
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(242, "\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(243);
                                    __builder7.AddComponentParameter(244, "Field", "UpdateDate");
                                    __builder7.AddComponentParameter(245, "HeaderText", "Update Date");
                                    __builder7.AddComponentParameter(246, "Format", "g");
                                    __builder7.AddComponentParameter(247, "Width", "180");
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(248, "\r\n\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(249);
                                    __builder7.AddComponentParameter(250, "HeaderText", "Action");
                                    __builder7.AddComponentParameter(251, "Width", "120");
                                    // Per-row Run Job button. The row object arrives as object and
                                    // is cast to BackupSettings; a row of any other type would
                                    // throw an InvalidCastException.
                                    __builder7.AddAttribute(252, "Template", (RenderFragment<object>)((context) => (__builder8) =>
                                    {
                                        var job = (BackupSettings)context;
                                        // A row counts as busy when its JobId equals
                                        // downloadingId. At most one row is busy at a time, and
                                        // setting downloadingId to a job's id marks exactly that
                                        // row.
                                        var isDownloading = downloadingId == job.JobId;
                                        __builder8.OpenElement(253, "button");
                                        __builder8.AddAttribute(254, "style", "background-color:#0070C0");
                                        __builder8.AddAttribute(255, "class", "btn btn-primary2");
                                        // The lambda captures this row's job, so each button
                                        // opens its own job. The handler is named for the config
                                        // page, so this button hands the job to
                                        // OpenJobOnConfigPage and does not run the job directly.
                                        __builder8.AddAttribute(256, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenJobOnConfigPage(job)));
                                        // While the row is busy the button is disabled, which
                                        // prevents a second click on the same job, and a spinner
                                        // replaces the icon. Other rows stay clickable.
                                        __builder8.AddAttribute(257, "disabled", isDownloading);
                                        if (isDownloading)
                                        {
                                            __builder8.AddMarkupContent(258, "<span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></span>\r\n                                                ");
                                            __builder8.AddMarkupContent(259, "<span style=\"color:#fff; margin-left:5px\">Run Job</span>");
                                        }
                                        else
                                        {
                                            __builder8.AddMarkupContent(260, "<img src=\"Icon/RunJob.png\" alt=\"Download\">\r\n                                                ");
                                            __builder8.AddMarkupContent(261, "<span style=\"color:#fff\">Run Job</span>");
                                        }
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(262, "\r\n\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(263);
                                    __builder7.AddComponentParameter(264, "HeaderText", "Delete");
                                    __builder7.AddComponentParameter(265, "Width", "120");
                                    // Per-row Delete button, using the same cast and busy check as
                                    // Run Job, so a busy row cannot be deleted either.
                                    __builder7.AddAttribute(266, "Template", (RenderFragment<object>)((context) => (__builder8) =>
                                    {
                                        var job = (BackupSettings)context;
                                        var isDownloading = downloadingId == job.JobId;
                                        __builder8.OpenElement(267, "button");
                                        __builder8.AddAttribute(268, "class", "btn btn-primary2");
                                        // Clicking only calls OpenDeleteConfirmation with this
                                        // row's job; removal waits for the Yes button in the
                                        // confirmation dialog.
                                        __builder8.AddAttribute(269, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDeleteConfirmation(job)));
                                        __builder8.AddAttribute(270, "disabled", isDownloading);
                                        if (isDownloading)
                                        {
                                            __builder8.AddMarkupContent(271, "<span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></span>");
                                        }
                                        else
                                        {
                                            __builder8.AddMarkupContent(272, "<button class=\"btn-delete\"><img src=\"Icon/Delete.png\" alt=\"Delete\" class=\"icon\">\r\n                                                    Delete\r\n                                                </button>");
                                        }
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ), 273, (__value) => {
                                JobsGrid = __value;
                            }
                            );
                        __builder5.CloseElement();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(274, "\r\n\r\n\r\n\r\n            ");
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItem>(275);
                    __builder4.AddAttribute(276, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddContent(277, " Backup Settings");
                    }
                    ));
                    __builder4.AddAttribute(278, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        // Job form: name, tables with their filters, backup method, save folder,
                        // an optional schedule, status text and the run, save and discard buttons.
                        // Its inputs two-way bind to page fields, so switching tabs and back keeps
                        // what was entered.
                        __builder5.AddMarkupContent(279, "<label style=\"color:#2C4070;font-weight:bold\">Create a New Backup Job</label>\r\n\r\n                    ");
                        __builder5.OpenElement(280, "div");
                        __builder5.AddAttribute(281, "class", "e-card");
                        __builder5.AddMarkupContent(282, "<div class=\"e-card-header\"></div>\r\n\r\n                        ");
                        __builder5.OpenElement(283, "div");
                        __builder5.AddAttribute(284, "class", "e-card-content p-3");
                        __builder5.OpenElement(285, "div");
                        __builder5.AddAttribute(286, "class", "mb-3");
                        __builder5.AddMarkupContent(287, "<label class=\"form-label\"><span class=\"required\">*</span> Job Name\r\n                                </label>\r\n                                ");
                        // Job name bound to JobName; the float label moves above the box once it
                        // has text or focus.
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(288);
                        __builder5.AddComponentParameter(289, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                        __builder5.AddComponentParameter(290, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(JobName));
                        __builder5.AddComponentParameter(291, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => JobName = __value, JobName))));
                        __builder5.AddComponentParameter(292, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => JobName));
                        __builder5.CloseComponent();
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(293, "\r\n\r\n                            \r\n                            ");
                        __builder5.OpenElement(294, "div");
                        __builder5.AddAttribute(295, "class", "mb-3");
                        __builder5.AddMarkupContent(296, "<label class=\"form-label\"><span style=\"color:red\">*</span> Select tables to Backup\r\n                                </label>\r\n\r\n                                ");
                        __builder5.OpenElement(297, "div");
                        __builder5.AddAttribute(298, "style", "display:flex; align-items:flex-end; gap:8px;");
                        __builder5.OpenElement(299, "div");
                        __builder5.AddAttribute(300, "style", "flex:1;");
                        // Table picker: a checkbox multiselect over selectItems whose value is a
                        // list of strings.
                        __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfMultiSelect<global::System.Collections.Generic.List<string>, global::FenviLix.Models.EntitiesModels>>(301);
                        __builder5.AddComponentParameter(302, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<FenviLix.Models.EntitiesModels>>(selectItems));
                        __builder5.AddComponentParameter(303, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.DropDowns.VisualMode>(Syncfusion.Blazor.DropDowns.VisualMode.CheckBox));
                        __builder5.AddComponentParameter(304, "EnableSelectionOrder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder5.AddComponentParameter(305, "ShowSelectAll", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder5.AddComponentParameter(306, "AllowFiltering", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder5.AddComponentParameter(307, "Width", "100%");
                        // Two-way binds the ticked tables to selectedIds. The binding replaces the
                        // list the field refers to on change, so code holding the old list does
                        // not see new picks.
                        __builder5.AddComponentParameter(309, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(selectedIds));
                        __builder5.AddComponentParameter(310, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<string>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedIds = __value, selectedIds))));
                        __builder5.AddComponentParameter(311, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Collections.Generic.List<string>>>>(() => selectedIds));
                        __builder5.AddAttribute(312, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                            __builder6.OpenComponent<global::Syncfusion.Blazor.DropDowns.MultiSelectFieldSettings>(313);
                            // Shows each item's Display text but stores its Api value, and groups
                            // items under headers by their Group value. For example, ticking an
                            // item shown as a friendly name adds that item's Api string to
                            // selectedIds.
                            __builder6.AddComponentParameter(314, "Text", "Display");
                            __builder6.AddComponentParameter(315, "Value", "Api");
                            __builder6.AddComponentParameter(316, "GroupBy", "Group");
                            __builder6.CloseComponent();
                            __builder6.OpenComponent<global::Syncfusion.Blazor.DropDowns.MultiSelectEvents<global::System.Collections.Generic.List<string>, global::FenviLix.Models.EntitiesModels>>(547);
                            __builder6.AddComponentParameter(548, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<global::System.Collections.Generic.List<string>>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<global::System.Collections.Generic.List<string>>>(this, SelectIdsValueChange)));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(317, "\r\n\r\n                                    \r\n                                    ");
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(318);
                        __builder5.AddComponentParameter(319, "style", "background:#fff;color:#0070C0; white-space:nowrap;");
                        __builder5.AddComponentParameter(320, "CssClass", "e-primary filter-btn d-inline-flex align-items-center");
                        // Opens the filter popup through OpenFilterPopup. The button sits beside
                        // the table picker but is enabled regardless of how many tables are
                        // ticked.
                        __builder5.AddComponentParameter(321, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OpenFilterPopup)));
                        __builder5.AddAttribute(322, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                            __builder6.AddMarkupContent(323, "<span class=\"e-icons e-filter me-2\"></span>\r\n                                        Apply Filters\r\n                                    ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(324, "\r\n\r\n                            \r\n                            ");
                        __builder5.OpenElement(325, "div");
                        __builder5.AddAttribute(326, "class", "inline-actions mb-3");
                        __builder5.OpenElement(327, "div");
                        __builder5.AddAttribute(328, "style", "flex:1 1 auto;");
                        __builder5.AddMarkupContent(329, "<label class=\"form-label\"><span class=\"required\">*</span> Backup Method\r\n                                    </label>\r\n\r\n                                    ");
                        // Backup method picker: a checkbox multiselect over BackupTypeOptions items of the
                        // nested BackupType, with a string array as its value.
                        __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfMultiSelect<string[], global::FenviLix.Page.BackupManager.BackupType>>(330);
                        __builder5.AddComponentParameter(331, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.DropDowns.VisualMode>(Syncfusion.Blazor.DropDowns.VisualMode.CheckBox));
                        // MaximumSelectionLength caps how many methods can be ticked at
                        // MaxSelection. For example, with MaxSelection at 1 the user can hold only
                        // one method and must untick it before choosing another.
                        __builder5.AddComponentParameter(332, "MaximumSelectionLength", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(MaxSelection));
                        __builder5.AddComponentParameter(333, "Width", "250px");
                        __builder5.AddComponentParameter(334, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<FenviLix.Page.BackupManager.BackupType>>(BackupTypeOptions));
                        __builder5.AddComponentParameter(335, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(selectedBackUpIds));
                        __builder5.AddComponentParameter(336, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string[]>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string[]>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedBackUpIds = __value, selectedBackUpIds))));
                        __builder5.AddComponentParameter(337, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string[]>>>(() => selectedBackUpIds));
                        __builder5.AddAttribute(338, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                            __builder6.OpenComponent<global::Syncfusion.Blazor.DropDowns.MultiSelectFieldSettings>(339);
                            // Stores each method's Code and shows its Text, so selectedBackUpIds
                            // holds codes, never display labels.
                            __builder6.AddComponentParameter(340, "Value", "Code");
                            __builder6.AddComponentParameter(341, "Text", "Text");
                            __builder6.CloseComponent();
                            __builder6.AddMarkupContent(342, "\r\n                                        ");
                            __builder6.OpenComponent<global::Syncfusion.Blazor.DropDowns.MultiSelectEvents<string[], global::FenviLix.Page.BackupManager.BackupType>>(343);
                            // OnValueChange receives the Syncfusion change arguments each time the
                            // method selection changes, in addition to the binding updating
                            // selectedBackUpIds.
                            __builder6.AddComponentParameter(344, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]>>(this, OnValueChange)));
                            __builder6.CloseComponent();
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(345, "\r\n\r\n                            \r\n                            ");
                        __builder5.OpenElement(346, "div");
                        __builder5.AddAttribute(347, "class", "text-box-wrapper");
                        __builder5.AddMarkupContent(348, "<label class=\"form-label\"><span class=\"required\">*</span> Select File Saving Location\r\n                                </label>\r\n\r\n                                ");
                        // Save folder path, bound to selectedBackupFolder. The user can type a
                        // path here or use the folder icon, so the field may hold a hand-typed
                        // path as well as one chosen through the picker.
                        __builder5.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputText>(349);
                        __builder5.AddAttribute(350, "class", "custom-text-box");
                        __builder5.AddComponentParameter(351, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(selectedBackupFolder));
                        __builder5.AddComponentParameter(352, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedBackupFolder = __value, selectedBackupFolder))));
                        __builder5.AddComponentParameter(353, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => selectedBackupFolder));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(354, "\r\n\r\n                                ");
                        __builder5.OpenElement(355, "span");
                        __builder5.AddAttribute(356, "class", "icon-overlay");
                        // The overlaid icon calls SelectBackupFolder; the page re-renders
                        // afterwards, so a path that method writes into selectedBackupFolder
                        // appears in the box.
                        __builder5.AddAttribute(357, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SelectBackupFolder));
                        __builder5.AddMarkupContent(358, "<img src=\"Icon/Add.png\" alt=\"Select folder\">");
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                        // Schedule settings render only while ShowSchedulePanel is true. When the
                        // panel is hidden its fields keep their last values, because nothing here
                        // clears them.
                        if (ShowSchedulePanel)
                        {
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.SfAccordion>(359);
                            __builder5.AddAttribute(360, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<global::Syncfusion.Blazor.Navigations.AccordionItems>(361);
                                __builder6.AddAttribute(362, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<global::Syncfusion.Blazor.Navigations.AccordionItem>(363);
                                    __builder7.AddAttribute(364, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.AddMarkupContent(365, "<div style=\"color:#2C4070;font-weight:200\">Schedule Settings</div>");
                                    }
                                    ));
                                    __builder7.AddAttribute(366, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                        __builder8.OpenElement(367, "div");
                                        __builder8.AddAttribute(368, "class", "container-fluid");
                                        __builder8.OpenElement(369, "div");
                                        __builder8.AddAttribute(370, "class", "row g-3");
                                        __builder8.OpenElement(371, "div");
                                        __builder8.AddAttribute(372, "class", "col-md-6");
                                        __builder8.AddMarkupContent(373, "<label><strong>Frequency</strong></label>\r\n                                                    ");
                                        // Frequency dropdown with string items and a string value.
                                        // Items come from Frequencies, and the choice is two-way
                                        // bound to SelectedFrequencies with a Select Frequency
                                        // placeholder.
                                        global::__Blazor.FenviLix.Page.BackupManager.TypeInference.CreateSfDropDownList_1<string, string>(__builder8, 374, 375, "Select Frequency", 376, Frequencies, 377, SelectedFrequencies, 378, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SelectedFrequencies = __value, SelectedFrequencies)), 379, () => SelectedFrequencies);
                                        __builder8.CloseElement();
                                        __builder8.AddMarkupContent(380, "\r\n\r\n                                                \r\n                                                ");
                                        __builder8.OpenElement(381, "div");
                                        __builder8.AddAttribute(382, "class", "col-md-6");
                                        __builder8.AddMarkupContent(383, "<label><strong>Start Date</strong></label>\r\n                                                    ");
                                        // Start date, bound to the nullable SelectedStartDate;
                                        // null means no date chosen and shows the placeholder.
                                        __builder8.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDatePicker<System.Nullable<System.DateTime>>>(384);
                                        __builder8.AddComponentParameter(385, "Placeholder", "Start Date");
                                        __builder8.AddComponentParameter(386, "Width", "100%");
                                        __builder8.AddComponentParameter(387, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.DateTime>>(SelectedStartDate));
                                        __builder8.AddComponentParameter(388, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.DateTime>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SelectedStartDate = __value, SelectedStartDate))));
                                        __builder8.AddComponentParameter(389, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<System.DateTime>>>>(() => SelectedStartDate));
                                        __builder8.CloseComponent();
                                        __builder8.CloseElement();
                                        // Month picker appears only when SelectedFrequencies
                                        // equals Monthly exactly. The comparison is ordinal and
                                        // case-sensitive, so a value such as monthly shows
                                        // nothing. Switching away hides the picker but leaves
                                        // selectedMonths as it was.
                                        if (SelectedFrequencies == "Monthly")
                                        {
                                            __builder8.OpenElement(390, "div");
                                            __builder8.AddAttribute(391, "class", "col-md-6");
                                            __builder8.AddMarkupContent(392, "<label><strong>Select Months</strong></label>\r\n                                                        ");
                                            // Months come from availableMonths and the ticked ones
                                            // are two-way bound to selectedMonths, with a
                                            // select-all option.
                                            __builder8.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfMultiSelect<global::System.Collections.Generic.List<string>, string>>(393);
                                            __builder8.AddComponentParameter(394, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<string>>(availableMonths));
                                            __builder8.AddComponentParameter(395, "Placeholder", "Select Months");
                                            __builder8.AddComponentParameter(396, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.DropDowns.VisualMode>(Syncfusion.Blazor.DropDowns.VisualMode.CheckBox));
                                            __builder8.AddComponentParameter(397, "ShowSelectAll", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                            __builder8.AddComponentParameter(398, "EnableSelectionOrder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                            __builder8.AddComponentParameter(399, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(selectedMonths));
                                            __builder8.AddComponentParameter(400, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<string>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedMonths = __value, selectedMonths))));
                                            __builder8.AddComponentParameter(401, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Collections.Generic.List<string>>>>(() => selectedMonths));
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                        }
                                        // Day picker and repeat interval appear only when
                                        // SelectedFrequencies equals Weekly exactly, with the same
                                        // case-sensitive match. Any other frequency, such as a
                                        // daily one, shows neither the month nor the day controls.
                                        if (SelectedFrequencies == "Weekly")
                                        {
                                            __builder8.OpenElement(402, "div");
                                            __builder8.AddAttribute(403, "class", "col-md-6");
                                            __builder8.AddMarkupContent(404, "<label><strong>Select Days</strong></label>\r\n                                                        ");
                                            __builder8.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfMultiSelect<global::System.Collections.Generic.List<string>, string>>(405);
                                            // Days come from availableDays and the ticked ones are
                                            // two-way bound to selectedDays.
                                            __builder8.AddComponentParameter(406, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<string>>(availableDays));
                                            __builder8.AddComponentParameter(407, "Placeholder", "Select Days");
                                            __builder8.AddComponentParameter(408, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.DropDowns.VisualMode>(Syncfusion.Blazor.DropDowns.VisualMode.CheckBox));
                                            __builder8.AddComponentParameter(409, "ShowSelectAll", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                            __builder8.AddComponentParameter(410, "EnableSelectionOrder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                            __builder8.AddComponentParameter(411, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(selectedDays));
                                            __builder8.AddComponentParameter(412, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<string>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => selectedDays = __value, selectedDays))));
                                            __builder8.AddComponentParameter(413, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Collections.Generic.List<string>>>>(() => selectedDays));
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                            __builder8.OpenElement(414, "div");
                                            __builder8.AddAttribute(415, "class", "col-md-6 d-flex align-items-center");
                                            __builder8.AddMarkupContent(416, "<label class=\"me-2\"><strong>Repeat Every:</strong></label>\r\n                                                        ");
                                            // Numeric box for the repeat interval in weeks, two-way
                                            // bound to RepeatEvery. Min 1 stops the spinner and
                                            // validation from going below one week.
                                            __builder8.OpenComponent<global::Syncfusion.Blazor.Inputs.SfNumericTextBox<int>>(417);
                                            __builder8.AddComponentParameter(418, "Min", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
                                            __builder8.AddComponentParameter(419, "Width", "100px");
                                            __builder8.AddComponentParameter(549, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(RepeatEvery));
                                            __builder8.AddComponentParameter(550, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => RepeatEvery = __value, RepeatEvery))));
                                            __builder8.AddComponentParameter(551, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<int>>>(() => RepeatEvery));
                                            __builder8.CloseComponent();
                                            __builder8.AddMarkupContent(420, "\r\n                                                        ");
                                            __builder8.AddMarkupContent(421, "<span class=\"ms-2\">week(s)</span>");
                                            __builder8.CloseElement();
                                        }
                                        __builder8.OpenElement(422, "div");
                                        __builder8.AddAttribute(423, "class", "col-md-6");
                                        __builder8.AddMarkupContent(424, "<label><strong>Start Time</strong></label>\r\n                                                    ");
                                        // Start time, bound to the nullable SelectedTime; it holds
                                        // a time of day only and is shown for every frequency.
                                        __builder8.OpenComponent<global::Syncfusion.Blazor.Calendars.SfTimePicker<System.Nullable<System.TimeSpan>>>(425);
                                        __builder8.AddComponentParameter(426, "Placeholder", "Select Time");
                                        __builder8.AddComponentParameter(427, "Width", "100%");
                                        __builder8.AddComponentParameter(428, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.TimeSpan>>(SelectedTime));
                                        __builder8.AddComponentParameter(429, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.TimeSpan>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.TimeSpan>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SelectedTime = __value, SelectedTime))));
                                        __builder8.AddComponentParameter(430, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<System.TimeSpan>>>>(() => SelectedTime));
                                        __builder8.CloseComponent();
                                        __builder8.CloseElement();
                                        __builder8.AddMarkupContent(431, "\r\n\r\n                                                \r\n                                                ");
                                        __builder8.OpenElement(432, "div");
                                        __builder8.AddAttribute(433, "class", "col-md-6 d-flex align-items-center");
                                        __builder8.AddMarkupContent(434, "<label class=\"me-2\"><strong>Does It Expire?</strong></label>\r\n                                                    ");
                                        // Yes checkbox two-way bound to IsExpire. Ticking it
                                        // re-renders the panel and reveals the expiry picker
                                        // below.
                                        global::__Blazor.FenviLix.Page.BackupManager.TypeInference.CreateSfCheckBox_2<bool>(__builder8, 435, 436, "Yes", 437, IsExpire, 438, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => IsExpire = __value, IsExpire)), 439, () => IsExpire);
                                        __builder8.CloseElement();
                                        // The expiry picker is rendered only while IsExpire is
                                        // true. Unticking hides it but leaves ExpireDate
                                        // unchanged, so code that reads ExpireDate should check
                                        // IsExpire first.
                                        if (IsExpire)
                                        {
                                            __builder8.OpenElement(440, "div");
                                            __builder8.AddAttribute(441, "class", "col-md-6");
                                            __builder8.AddMarkupContent(442, "<label><strong>Expire At</strong></label>\r\n                                                        ");
                                            __builder8.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDateTimePicker<System.Nullable<System.DateTime>>>(443);
                                            __builder8.AddComponentParameter(444, "Placeholder", "Select Expiration Date and Time");
                                            // Format uses a 12-hour clock: hh is the hour padded
                                            // to two digits and tt the AM or PM marker, so two in
                                            // the afternoon shows as 02 with PM.
                                            __builder8.AddComponentParameter(445, "Format", "yyyy-MM-dd hh:mm tt");
                                            __builder8.AddComponentParameter(446, "Width", "100%");
                                            __builder8.AddComponentParameter(447, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.DateTime>>(ExpireDate));
                                            __builder8.AddComponentParameter(448, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.DateTime>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ExpireDate = __value, ExpireDate))));
                                            __builder8.AddComponentParameter(449, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<System.DateTime>>>>(() => ExpireDate));
                                            __builder8.CloseComponent();
                                            __builder8.CloseElement();
                                        }
                                        __builder8.OpenElement(450, "div");
                                        __builder8.AddAttribute(451, "class", "col-12 d-flex justify-content-start gap-3 mt-3");
                                        __builder8.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(452);
                                        __builder8.AddComponentParameter(453, "CssClass", "e-outline e-danger");
                                        // Clear Schedule calls ResetScheduleSettings; the panel
                                        // re-renders with whatever values that method leaves.
                                        __builder8.AddComponentParameter(454, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ResetScheduleSettings)));
                                        __builder8.AddAttribute(455, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                            __builder9.AddMarkupContent(456, "\r\n                                                        Clear Schedule\r\n                                                    ");
                                        }
                                        ));
                                        __builder8.CloseComponent();
                                        __builder8.CloseElement();
                                        __builder8.CloseElement();
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        // Status banner, shown only while StatusMessage is neither null nor empty.
                        // A message of only spaces still shows, since blank text is not tested
                        // for.
                        if (!string.IsNullOrEmpty(StatusMessage))
                        {
                            __builder5.OpenElement(457, "div");
                            __builder5.AddAttribute(458, "class", "alert alert-info mt-3");
                            __builder5.AddContent(459, StatusMessage);
                            __builder5.CloseElement();
                        }
                        __builder5.OpenElement(460, "div");
                        __builder5.AddAttribute(461, "class", "action-bar");
                        __builder5.OpenElement(462, "button");
                        // Run Backup Job calls ScheduleJob. It has no disabled state, so clicks
                        // reach ScheduleJob even while a job is running.
                        __builder5.AddAttribute(463, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ScheduleJob));
                        __builder5.AddAttribute(464, "style", "background-color:#0070C0;color:#fff;border:solid;border-radius:2px;width:250px;height:36px");
                        __builder5.AddMarkupContent(465, "<img src=\"Icon/BackupManager.png\" class=\"login-icon\" alt=\"User Icon\">\r\n                            Run Backup Job\r\n                        ");
                        __builder5.CloseElement();
                        __builder5.AddMarkupContent(466, "\r\n\r\n\r\n                        ");
                        __builder5.OpenElement(467, "div");
                        __builder5.AddAttribute(468, "class", "right-buttons");
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(469);
                        // Save Job is disabled exactly when IsAutomaticSelected is true and
                        // IsLicenseValid is false. For example, with automatic selected and no
                        // valid license, the button greys out and clicks are ignored. The style
                        // below uses the same expression so the look matches the state.
                        __builder5.AddComponentParameter(470, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsAutomaticSelected && !IsLicenseValid));
                        // Grey, not-allowed cursor styling while disabled; blue outline and
                        // pointer otherwise. Both branches keep the same width, so the layout does
                        // not shift when the license state changes.
                        __builder5.AddComponentParameter(471, "style", IsAutomaticSelected && !IsLicenseValid
                                            ? "background-color:#d3d3d3;color:#7a7a7a;border-radius:5px;border:solid;border-color:#a0a0a0;width:139px;cursor:not-allowed;"
                                            : "background-color:#fff;color:#0070C0;border-radius:5px;border:solid;border-color:#0070C0;width:139px;cursor:pointer;");
                        __builder5.AddComponentParameter(472, "CssClass", "e-primary");
                        // Calls SaveJob with false; the lambda fixes that argument, so this button
                        // always takes the false path of SaveJob.
                        __builder5.AddComponentParameter(473, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SaveJob(false)));
                        __builder5.AddAttribute(474, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                            __builder6.AddMarkupContent(475, "<img src=\"Icon/SaveJob.png\" class=\"btn-icon\">\r\n                                Save Job\r\n                            ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(476, "\r\n\r\n                            ");
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(477);
                        __builder5.AddComponentParameter(478, "style", "background-color:#fff;color:#D23D4F;border-radius:5px;border:solid; border-color:#D23D4F; width:139px");
                        __builder5.AddComponentParameter(479, "CssClass", "e-primary");
                        // Discard Job calls CreateNewJob, the same method as the Create New Backup
                        // Job button on the job list tab.
                        __builder5.AddComponentParameter(480, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => CreateNewJob()));
                        __builder5.AddAttribute(481, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                            __builder6.AddMarkupContent(482, "<img src=\"Icon/Delete.png\" class=\"btn-icon\">\r\n                                Discard Job\r\n                            ");
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.CloseElement();
                        __builder5.CloseElement();
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(483, "\r\n\r\n            ");
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItem>(484);
                    __builder4.AddAttribute(485, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddContent(486, "Logs");
                    }
                    ));
                    __builder4.AddAttribute(487, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.OpenElement(488, "div");
                        __builder5.AddAttribute(489, "class", "mt-5");
                        // Backup history grid over BackupHistory with BackupHistoryModel rows. It
                        // gets one grid option set to true plus the sort settings and columns
                        // below, and the rendered grid is stored in BackupGridHistory.
                        global::__Blazor.FenviLix.Page.BackupManager.TypeInference.CreateSfGrid_3<global::FenviLix.Models.BackupHistoryModel>(__builder5, 490, 491, BackupHistory, 492, true, 493, new RenderFragment((__builder6) => {
                                __builder6.OpenComponent<GridSortSettings>(494);
                                __builder6.AddAttribute(495, "ChildContent", (RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<GridSortColumns>(496);
                                    __builder7.AddAttribute(497, "ChildContent", (RenderFragment)((__builder8) => {
                                        // Rows start sorted by Id in ascending order, whatever
                                        // order BackupHistory holds them in.
                                        __builder8.OpenComponent<GridSortColumn>(498);
                                        __builder8.AddComponentParameter(499, "Field", "Id");
                                        __builder8.AddComponentParameter(500, "Direction", global::Syncfusion.Blazor.Grids.SortDirection.Ascending);
                                        __builder8.CloseComponent();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(501, "\r\n                            ");
                                __builder6.OpenComponent<GridColumns>(502);
                                __builder6.AddAttribute(503, "ChildContent", (RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<GridColumn>(504);
                                    __builder7.AddComponentParameter(505, "Field", "Id");
                                    __builder7.AddComponentParameter(506, "HeaderText", "ID");
                                    __builder7.AddComponentParameter(507, "Width", "80");
                                    __builder7.AddComponentParameter(508, "TextAlign", global::Syncfusion.Blazor.Grids.TextAlign.Justify);
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(509, "\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(510);
                                    __builder7.AddComponentParameter(511, "Field", "Date");
                                    __builder7.AddComponentParameter(512, "HeaderText", "Date");
                                    // Date is typed as a DateTime column, so sorting and filtering
                                    // compare dates rather than text, and it shows in the
                                    // culture's g pattern.
                                    __builder7.AddComponentParameter(513, "Type", global::Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                    __builder7.AddComponentParameter(514, "Format", "g");
                                    __builder7.AddComponentParameter(515, "Width", "180");
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(516, "\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(517);
                                    __builder7.AddComponentParameter(518, "HeaderText", "Status");
                                    __builder7.AddComponentParameter(519, "Width", "120");
                                    __builder7.AddAttribute(520, "Template", (RenderFragment<object>)((context) => (__builder8) =>
                                    {
                                        // Reads Status from the row. A row that is not a
                                        // BackupHistoryModel, or has a null Status, is treated as
                                        // an empty string and falls through to the default icon
                                        // and style.
                                        var status = (context as BackupHistoryModel)?.Status ?? string.Empty;
                                        // Chooses the icon by exact, case-sensitive match:
                                        // Completed and Error get their own icons, and any other
                                        // status, such as a lowercase completed, uses the default
                                        // icon.
                                        var icon = status switch
                                        {
                                            "Completed" => "Icon/Confirm.png",
                                            "Error" => "Icon/error.png",
                                            _ => "Icon/status/default.png"
                                        };
                                        // Chooses the CSS class with the same matching, so the
                                        // icon and the colour class always agree for a given
                                        // status.
                                        var cssClass = status switch
                                        {
                                            "Completed" => "status-accepted",
                                            "Error" => "status-rejected",
                                            _ => "status-default"
                                        };
                                        __builder8.OpenElement(521, "span");
                                        __builder8.AddAttribute(522, "class", cssClass);
                                        __builder8.AddAttribute(523, "style", "display: flex; align-items: center;");
                                        __builder8.OpenElement(524, "img");
                                        __builder8.AddAttribute(525, "src", icon);
                                        // The alt text is the status itself, so an empty status
                                        // gives an empty alt attribute.
                                        __builder8.AddAttribute(526, "alt", status);
                                        __builder8.AddAttribute(527, "width", "16");
                                        __builder8.AddAttribute(528, "height", "16");
                                        __builder8.AddAttribute(529, "style", "margin-right: 6px;");
                                        __builder8.CloseElement();
                                        __builder8.AddMarkupContent(530, "\r\n                                            ");
                                        __builder8.AddContent(531, status);
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(532, "\r\n\r\n\r\n\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(533);
                                    __builder7.AddComponentParameter(534, "HeaderText", "View Backup");
                                    __builder7.AddComponentParameter(535, "Width", "120");
                                    __builder7.AddAttribute(536, "Template", (RenderFragment<object>)((context) => (__builder8) =>
                                    {
                                        // Takes the row's Date and falls back to today's date when
                                        // the row cannot be read as a BackupHistoryModel. The
                                        // variable is captured per row, so each View button uses
                                        // its own row's date.
                                        var Date = (context as BackupHistoryModel)?.Date ?? DateTime.Today;
                                        __builder8.OpenElement(537, "button");
                                        __builder8.AddAttribute(538, "class", "btn btn-link");
                                        // View awaits ShowLog with only the date; the row's Id and
                                        // FileName are not passed, so the log is looked up from
                                        // the date alone.
                                        __builder8.AddAttribute(539, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ShowLog(Date)));
                                        __builder8.AddContent(540, "View");
                                        __builder8.CloseElement();
                                    }
                                    ));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(541, "\r\n\r\n\r\n                                ");
                                    __builder7.OpenComponent<GridColumn>(542);
                                    // FileName shown as plain text with no template or format.
                                    __builder7.AddComponentParameter(543, "Field", "FileName");
                                    __builder7.AddComponentParameter(544, "HeaderText", "FileName");
                                    __builder7.AddComponentParameter(545, "Width", "120");
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ), 546, (__value) => {
                                // Keeps the rendered history grid in BackupGridHistory so other
                                // methods can refresh it or read its state.
                                BackupGridHistory = __value;
                            }
                            );
                        __builder5.CloseElement();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // Closes the app container; every frame opened above must be closed in reverse order for
        // the render tree to stay well formed.
        __builder.CloseComponent();
    }
}

/*
 * Builds a menu bar by hand from Syncfusion drop-down buttons, all inside one div. The File, Edit
 * and Help buttons take their entries from list fields, while the later buttons declare their
 * entries as child components. Two private flags, set by the selection handlers, decide whether a
 * CSV form and the job importer are appended after the bar on each render. The handlers change
 * only these flags and write to the console.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.SplitButtons;

namespace FenviLix.Components;


public class CommandPalette : ComponentBase
{
	/// <summary>
	/// Only Text is set on these entries, so any handler must tell them apart by their text.
	/// </summary>
	private List<DropDownMenuItem> fileMenu = new()
	{
		new DropDownMenuItem { Text = "Login" },
		new DropDownMenuItem { Text = "Open File" },
		new DropDownMenuItem { Text = "Exit" },

	};

	
    private List<DropDownMenuItem> editMenu = new()
    {
        new DropDownMenuItem { Text = "Undo" },
        new DropDownMenuItem { Text = "Redo" },
    };

    /// <summary>
    /// The selection handlers compare against these exact Text strings, so renaming an entry here
    /// means changing those comparisons too, or its form never opens.
    /// </summary>
    private List<DropDownMenuItem> toolsMenu = new()
    {
        new DropDownMenuItem { Text = "CSV From Directory" },
        new DropDownMenuItem { Text = "Settings" }
    };

    private List<DropDownMenuItem> helpMenu = new()
    {
        new DropDownMenuItem { Text = "Documentation" },
        new DropDownMenuItem { Text = "Contact Support" }
    };

    /// <summary>
    /// Sequence numbers are fixed literals that Blazor's diff uses to match frames between renders.
    /// Each call site keeps its own constant, the numbers rise in source order, and the nested
    /// fragments continue the same count. A new frame therefore needs an unused number rather than
    /// a renumbering.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "menu-bar");

        // Items binds the field list itself, so changes to fileMenu appear on the next render.
        builder.OpenComponent<SfDropDownButton>(2);
        builder.AddComponentParameter(3, "Content", "☰ File");
        builder.AddComponentParameter(4, "Items", fileMenu);
        builder.AddComponentParameter(5, "Select", EventCallback.Factory.Create<MenuEventArgs>(this, OnFileSelect));
        builder.CloseComponent();
        builder.AddMarkupContent(6, "\r\n\t");

        builder.OpenComponent<SfDropDownButton>(7);
        builder.AddComponentParameter(8, "Content", "✏\uFE0F Edit");
        builder.AddComponentParameter(9, "Items", editMenu);
        builder.AddComponentParameter(10, "Select", EventCallback.Factory.Create<MenuEventArgs>(this, OnEditSelect));
        builder.CloseComponent();
        builder.AddMarkupContent(11, "\r\n\t");

        builder.OpenComponent<SfDropDownButton>(12);
        builder.AddComponentParameter(13, "Content", "? Help");
        builder.AddComponentParameter(14, "Items", helpMenu);
        builder.AddComponentParameter(15, "Select", EventCallback.Factory.Create<MenuEventArgs>(this, OnHelpSelect));
        builder.CloseComponent();
        builder.AddMarkupContent(16, "\r\n\r\n\t");

        // This button gives each entry its own Id through child DropDownMenuItem components
        // instead of an Items list. Its events component is opened with no callbacks, so picking
        // an entry runs no code here.
        builder.OpenComponent<SfDropDownButton>(17);
        builder.AddComponentParameter(18, "Content", "Profile");
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(profileBuilder =>
        {
            profileBuilder.OpenComponent<DropDownButtonEvents>(20);
            profileBuilder.CloseComponent();
            profileBuilder.AddMarkupContent(21, "\r\n\t\t");
            profileBuilder.OpenComponent<DropDownMenuItems>(22);
            profileBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                itemsBuilder.OpenComponent<DropDownMenuItem>(24);
                itemsBuilder.AddComponentParameter(25, "Text", "Dashboard");
                itemsBuilder.AddComponentParameter(26, "Id", "Dashboard");
                itemsBuilder.CloseComponent();
                itemsBuilder.AddMarkupContent(27, "\r\n\t\t\t");
                itemsBuilder.OpenComponent<DropDownMenuItem>(28);
                itemsBuilder.AddComponentParameter(29, "Text", "Notifications");
                itemsBuilder.AddComponentParameter(30, "Id", "Notifications");
                itemsBuilder.CloseComponent();
                itemsBuilder.AddMarkupContent(31, "\r\n\t\t\t");
                itemsBuilder.OpenComponent<DropDownMenuItem>(32);
                itemsBuilder.AddComponentParameter(33, "Text", "User Settings");
                itemsBuilder.AddComponentParameter(34, "Id", "UserSettings");
                itemsBuilder.CloseComponent();
                itemsBuilder.AddMarkupContent(35, "\r\n\t\t\t");
                itemsBuilder.OpenComponent<DropDownMenuItem>(36);
                itemsBuilder.AddComponentParameter(37, "Text", "Log Out");
                itemsBuilder.AddComponentParameter(38, "Id", "LogOut");
                itemsBuilder.CloseComponent();
            }));
            profileBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(39, "\r\n\r\n\r\n\t");

        builder.OpenComponent<SfDropDownButton>(40);
        builder.AddComponentParameter(41, "Content", "Tools");
        builder.AddAttribute(42, "ChildContent", (RenderFragment)(toolsBuilder =>
        {
            toolsBuilder.OpenComponent<DropDownButtonEvents>(43);
            // Selections from this button go to ItemSelected. Because the callback's receiver is
            // this component, the component re-renders after the handler runs.
            toolsBuilder.AddComponentParameter(44, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, ItemSelected));
            toolsBuilder.CloseComponent();
            toolsBuilder.AddMarkupContent(45, "\r\n\t\t");
            toolsBuilder.OpenComponent<DropDownMenuItems>(46);
            toolsBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                // One child item per toolsMenu entry, carrying its Text.
                foreach (var tool in toolsMenu)
                {
                    itemsBuilder.OpenComponent<DropDownMenuItem>(48);
                    itemsBuilder.AddComponentParameter(49, "Text", tool.Text);
                    itemsBuilder.CloseComponent();
                }
            }));
            toolsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(50, "\r\n\r\n\r\n\t");

        builder.CloseElement();

        // These render after the closing div, as siblings of the bar, and only while their flag is
        // true. Clearing a flag removes the element on the next render.
        if (showCSVForm)
        {
            builder.OpenComponent<CSVForm>(61);
            builder.CloseComponent();
        }
        if (showJobForm)
        {
            builder.OpenComponent<FenviLix.Page.JobFileImporter>(62);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Any File choice hides the CSV form and leaves showJobForm as it was.
    /// </summary>
    private void OnFileSelect(MenuEventArgs args)
    {
        showCSVForm = false;
        Console.WriteLine($"File selected: {args.Item.Text}");
    }

    /// <summary>
    /// Behaves like OnFileSelect: only the CSV flag is cleared.
    /// </summary>
    private void OnEditSelect(MenuEventArgs args)
    {
        showCSVForm = false;
        Console.WriteLine($"Edit selected: {args.Item.Text}");
    }

    /// <summary>
    /// Each flag is set independently by exact text match. For example, choosing Settings gives
    /// showCSVForm false and showJobForm true. Choosing CSV From Directory gives the reverse, and
    /// any other text clears both.
    /// </summary>
    private void OnToolsSelect(MenuEventArgs args)
    {
        if (args.Item.Text == "CSV From Directory")
        {
            showCSVForm = true;
        }
        else
        {
            showCSVForm = false;
        }
        if (args.Item.Text == "Settings")
        {
            showJobForm = true;
        }
        else
        {
            showJobForm = false;
        }

    }

	private void OnHelpSelect(MenuEventArgs args)
    {
        showCSVForm = false;
        Console.WriteLine($"Help selected: {args.Item.Text}");
    }

    #region Handling Events
    /// <summary>
    /// The callbacks in this region only log to the console and change neither flag.
    /// </summary>
    private void Created()
    {
        Console.WriteLine("Created");
    }

    private void OnOpen(BeforeOpenCloseMenuEventArgs args)
    {
        Console.WriteLine("Opening...");


    }

    private void Opened(OpenCloseMenuEventArgs args)
    {
        Console.WriteLine("Opened");
    }

    /// <summary>
    /// Tools entries are handled by OnToolsSelect. Entries from toolsMenu have no Id, so the
    /// logged Id part is empty.
    /// </summary>
    private void ItemSelected(MenuEventArgs args)
    {
		
        Console.WriteLine("Item Selected: " + args.Item.Text + " - " + args.Item.Id);

		OnToolsSelect(args);

    }

    /// <summary>
    /// Both flags start false, so neither form appears on the first render; BuildRenderTree is the
    /// only place they are read.
    /// </summary>
    private bool showCSVForm = false;
	private bool showJobForm = false;

	
    private void OnClose(BeforeOpenCloseMenuEventArgs args)
    {
        Console.WriteLine("Closing...");
    }

    private void ItemRender(MenuEventArgs args)
    {
        Console.WriteLine("Rendering item: " + args.Item.Text);
    }

    private void Closed(OpenCloseMenuEventArgs args)
    {
        Console.WriteLine("Closed");
    }
    #endregion

    
}

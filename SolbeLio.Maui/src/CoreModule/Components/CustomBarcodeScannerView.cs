/*
 * Wraps a ZXing camera barcode reader in a content view and reports each scan through a bound
 * command. The camera reader is built only the first time ScannerState becomes Scanning. After
 * that it stays as the view's content, and later state changes only turn its detection on or off.
 * Once the reader exists, BarcodeFormat changes replace its options. Each detection event passes
 * the value of the first result to ScanResultCommand, wrapped in a ScanResult.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.HomeModule.Models;
using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;
using MITAREL.Core.Abstractions;

namespace SolbeLio.Maui.CoreModule.Components;

public class CustomBarcodeScannerView : ContentView
{
    public static readonly BindableProperty ScanResultCommandProperty = BindablePropertyExtensions
        .CreateBindableProperty<CustomBarcodeScannerView, ICommand>(nameof(ScanResultCommand), null);
    
    public static readonly BindableProperty BarcodeFormatProperty = BindablePropertyExtensions
        .CreateBindableProperty<CustomBarcodeScannerView, BarcodeFormat>(nameof(BarcodeFormat), default, BindingMode.OneWay,
            propertyChanged: (tuple) =>
            {
                var (component, _, _) = tuple;
                component.OnBarcodeFormatChanged();
            });
    
    public static readonly BindableProperty ScannerStateProperty = BindablePropertyExtensions
        .CreateBindableProperty<CustomBarcodeScannerView, ScannerState>(nameof(ScannerState), ScannerState.None,
            BindingMode.OneWay, propertyChanged: (tuple) =>
            {
                var (component, _, _) = tuple;
               
                // State changes are handled on the main thread because handling them may create
                // the camera view and assign Content.
                MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    component.OnScannerStateChanged();
                });
            });
    
    /// <summary>
    /// Null until the first transition to Scanning and never cleared afterwards, so the same camera
    /// view is reused across later scanning sessions.
    /// </summary>
    private CameraBarcodeReaderView? _scanner;

    /// <summary>
    /// Command that is triggered when a barcode is scanned.
    /// </summary>
    public ICommand ScanResultCommand
    {
        get => (ICommand)GetValue(ScanResultCommandProperty);
        set => SetValue(ScanResultCommandProperty, value);
    }
    
    /// <summary>
    /// The format of the barcode to scan.
    /// </summary>
    public BarcodeFormat BarcodeFormat
    {
        get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
        set => SetValue(BarcodeFormatProperty, value);
    }	

    /// <summary>
    /// The current state of the scanner.
    /// </summary>
    public ScannerState ScannerState
    {
        get => (ScannerState)GetValue(ScannerStateProperty);
        set => SetValue(ScannerStateProperty, value);
    }
    
    public CustomBarcodeScannerView()
    {
        // With the default None state this creates nothing; the reader appears only once
        // ScannerState is set to Scanning.
        OnScannerStateChanged();
    }
    
    private void OnBarcodeFormatChanged()
    {
        // Before the reader exists there is nothing to update; InitializeScannerIfNeeded applies
        // the current format when it creates the reader.
        if (_scanner == null)
        {
            return;
        }

        // Assigns a fresh options object that sets only Formats, rather than editing the existing
        // options.
        _scanner.Options = new BarcodeReaderOptions
        {
            Formats = BarcodeFormat
        };
    }
    
    private void OnScannerStateChanged()
    {
        InitializeScannerIfNeeded();

        if (_scanner != null)
        {
            // Any state other than Scanning pauses detection but keeps the camera view in place as
            // Content.
            _scanner.IsDetecting = ScannerState == ScannerState.Scanning;
        }
    }
    
    private void InitializeScannerIfNeeded()
    {
        if (_scanner != null || ScannerState != ScannerState.Scanning)
        {
            return;
        }

        _scanner = new CameraBarcodeReaderView
        {
            IsDetecting = true,
            Options = new BarcodeReaderOptions
            {
                Formats = BarcodeFormat.QrCode,
                TryHarder = true,
                Multiple = false
            }
        };

        Content = _scanner;
        _scanner.BarcodesDetected += OnBarcodeDetected;
        // Overwrites the QR-only options set above with the currently bound BarcodeFormat.
        OnBarcodeFormatChanged();
    }
    
    private void OnBarcodeDetected(object? sender, BarcodeDetectionEventArgs barcodeDetectionEventArgs)
    {
        // Only the first of possibly several detected results is used; an empty result set
        // produces no command call.
        var scannedBarcode = barcodeDetectionEventArgs.Results.FirstOrDefault();

        if (scannedBarcode != null)
        {
            // If no command is bound, the scan is dropped without error.
            ScanResultCommand?.Execute(new ScanResult(scannedBarcode.Value));
        }
    }
}

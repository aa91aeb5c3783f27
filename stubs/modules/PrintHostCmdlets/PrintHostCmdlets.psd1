# Stand-in for the Windows print-management cmdlets (see README.md): module manifest.
@{
    RootModule        = 'PrintHostCmdlets.psm1'
    ModuleVersion     = '1.0.0'
    GUID              = '6f1c2a52-9f57-4d8e-a1c4-3b1f5d7e2a90'
    FunctionsToExport = @('Get-Printer', 'Add-Printer', 'Set-Printer', 'Remove-Printer', 'Rename-Printer',
        'Get-PrinterPort', 'Add-PrinterPort', 'Get-PrinterDriver', 'Add-PrinterDriver', 'Remove-PrinterDriver',
        'Get-PrinterProperty', 'Set-PrinterProperty', 'Restart-Service', 'Import-Certificate')
}

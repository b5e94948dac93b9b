<?xml version="1.0" encoding="UTF-8"?>
<!-- Rejestr sprzedaży pliku JPK_VAT: wiersze SprzedazWiersz jako tabela HTML. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8"/>

  <xsl:template match="/">
    <xsl:variable name="wiersze" select="/*/*[local-name() = 'SprzedazWiersz']"/>
    <html>
      <head><title>Rejestr sprzedaży</title></head>
      <body>
        <h2>Rejestr sprzedaży - <xsl:value-of select="/*/*[local-name() = 'Podmiot1']/*[local-name() = 'PelnaNazwa']"/></h2>
        <p>Okres: <xsl:value-of select="/*/*[local-name() = 'Naglowek']/*[local-name() = 'DataOd']"/> - <xsl:value-of select="/*/*[local-name() = 'Naglowek']/*[local-name() = 'DataDo']"/></p>
        <table border="1" cellspacing="0" cellpadding="2">
          <tr>
            <xsl:for-each select="$wiersze[1]/*">
              <th><xsl:value-of select="local-name()"/></th>
            </xsl:for-each>
          </tr>
          <xsl:for-each select="$wiersze">
            <tr>
              <xsl:for-each select="*">
                <td><xsl:value-of select="."/></td>
              </xsl:for-each>
            </tr>
          </xsl:for-each>
        </table>
        <p>Liczba wierszy: <xsl:value-of select="count($wiersze)"/></p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
